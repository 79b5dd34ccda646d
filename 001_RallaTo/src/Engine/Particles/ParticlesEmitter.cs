/*
 * Simulates and draws a particle effect as a display object. create takes an emitter from a static
 * pool, or builds one, and resets it for a ParticleResource; the constructor hooks update to the
 * object's enterFrameEvent. Each update shifts live particles against the emitter's own move,
 * spawns new ones at the resource's rate, ages and removes dead ones, and advances the rest with
 * either the radial model or the gravity model. draw maps each particle from the emitter's local
 * space through scale, rotation and position. It draws the first texture frame, tinted by the
 * particle colour and compositeColor. Particle values are per second, and dt is one stage frame in
 * seconds.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using RallaTo.Display;
using RallaTo.Display.Utils;
using RallaTo.Engine.Resources;

namespace RallaTo.Engine.Particles
{
    /// <summary>
    /// Emits and draws the particles of a ParticleResource while on stage. Particles keep their
    /// place in the parent when the emitter moves (trails). Once it has stopped emitting and its
    /// particles are gone, an emitter with autoPutToPool leaves its container and goes back to
    /// the pool. Particle Designer values are y-up; they are turned to the screen's y-down here.
    /// </summary>
    public class ParticlesEmitter : DisplayObject
    {
        /// <summary>
        /// Scale of the particle designs on screen.
        /// </summary>
        public static float globalScale = 1f;
        /// <summary>
        /// Most particles one emitter keeps alive.
        /// </summary>
        public static int particlesPerEmitter = 50;

        /// <summary>
        /// Emitters are reused across create calls; putToPool checks that the same emitter is not
        /// pushed twice.
        /// </summary>
        private static readonly Stack<ParticlesEmitter> _pool = new Stack<ParticlesEmitter>();
        /// <summary>
        /// One generator shared by all emitters for every variance roll.
        /// </summary>
        private static readonly Random _random = new Random();

        public bool autoPutToPool = true;
        public bool particleEmittingPaused;

        private ParticleResource _resource;
        private readonly List<Particle> _particles = new List<Particle>();
        private bool _emitting;
        private float _emitTime;
        /// <summary>
        /// Seconds gathered toward the next spawn; _emitTime counts the seconds since start and is
        /// compared with the resource's duration.
        /// </summary>
        private float _emitCounter;
        /// <summary>
        /// The position at the previous update, which followPosition uses to measure how far the
        /// emitter moved.
        /// </summary>
        private Vector2 _lastPosition;

        private class Particle
        {
            public Vector2 position, start, velocity;
            public float life, radialAcceleration, tangentialAcceleration;
            public float size, sizeDelta, rotation, rotationDelta;
            public float emitRotation, emitRotationDelta, emitRadius, emitRadiusDelta;
            public Vector4 color, colorDelta;
        }

        private ParticlesEmitter()
        {
            // Subscribed once for the object's lifetime: pooled emitters stay subscribed, and
            // update returns at once while _resource is null.
            enterFrameEvent += update;
        }

        public static ParticlesEmitter create(ParticleResource resource)
        {
            var emitter = _pool.Count > 0 ? _pool.Pop() : new ParticlesEmitter();
            emitter.start(resource);
            return emitter;
        }

        private void start(ParticleResource resource)
        {
            // The resource is loaded before its fields and texture are read.
            resource.ensureLoaded();
            _resource = resource;
            _particles.Clear();
            _emitting = true;
            _emitTime = 0;
            _emitCounter = 0;
            // Starting _lastPosition at the current position keeps the first update from treating
            // the emitter's placement as a move.
            _lastPosition = position;
            autoPutToPool = true;
            particleEmittingPaused = false;
        }

        /// <summary>
        /// Stops emitting; the particles alive live out their time.
        /// </summary>
        public void stop()
        {
            _emitting = false;
        }

        public bool isActive
        {
            get { return _emitting || _particles.Count > 0; }
        }

        public void putToPool()
        {
            // The emitter comes off stage first, then its transform is reset, so a reused emitter
            // starts at the origin, unrotated and at scale 1.
            detachFromContainer();
            _emitting = false;
            _particles.Clear();
            _resource = null;
            position = Vector2.Zero;
            rotation = 0;
            scaleXY = 1;
            if (!_pool.Contains(this))
                _pool.Push(this);
        }

        private void update()
        {
            if (_resource == null)
                return;
            // Each update simulates exactly one frame; the division turns milliseconds into
            // seconds, so a 16 ms frame gives a dt of 0.016.
            var dt = (float)Stage.framesToTime(1) / 1000f;

            // Particles are shifted before new ones are added, so fresh particles start at the
            // emitter's current place.
            followPosition();
            emit(dt);
            // The loop runs backwards so that RemoveAt does not skip the next particle.
            for (int i = _particles.Count - 1; i >= 0; i--)
            {
                var particle = _particles[i];
                particle.life -= dt;
                if (particle.life <= 0)
                    _particles.RemoveAt(i);
                else
                    advance(particle, dt);
            }

            // Once emission has ended and the last particle has died, the emitter returns itself
            // to the pool unless autoPutToPool was cleared.
            if (!isActive && autoPutToPool)
                putToPool();
        }

        /// <summary>
        /// Moves the particles against the emitter's own move, so they stay where they were in
        /// the parent.
        /// </summary>
        private void followPosition()
        {
            var move = position - _lastPosition;
            _lastPosition = position;
            if (move == Vector2.Zero || _particles.Count == 0)
                return;
            // The move is turned into the emitter's unrotated, unscaled frame, where the particles
            // live. Example: a 10 px move to the right at scale 2 and globalScale 1 shifts the
            // particles 5 units to the left.
            var local = Vector2.Transform(move, Matrix.CreateRotationZ(-rotation)) / (scale.X * globalScale);
            foreach (var particle in _particles)
            {
                particle.position -= local;
                // start moves with the particle, so the radial centre stays in place relative to
                // its particle.
                particle.start -= local;
            }
        }

        private void emit(float dt)
        {
            if (!_emitting)
                return;
            var res = _resource;
            // Capped by the resource's maxParticles and by the global per-emitter limit.
            var max = Math.Min(res.maxParticles, particlesPerEmitter);
            if (!particleEmittingPaused && max > 0 && res.lifespan > 0)
            {
                _emitCounter += dt;
                // Seconds between spawns, chosen so maxParticles are born per lifespan. Example:
                // 100 particles with a 2 s lifespan spawn one every 0.02 s, so a 0.05 s step
                // spawns 2 and carries 0.01 over.
                var rate = 1f / (res.maxParticles / res.lifespan);
                while (_emitCounter > rate)
                {
                    _emitCounter -= rate;
                    // The counter is used up even at the cap, so no burst of particles follows
                    // when room frees up.
                    if (_particles.Count < max)
                        _particles.Add(newParticle(res));
                }
            }
            _emitTime += dt;
            // A negative duration means the emitter keeps emitting until stop is called; _emitTime
            // also runs while emitting is paused.
            if (res.duration >= 0 && _emitTime >= res.duration)
                _emitting = false;
        }

        private static float vary(float value, float variance)
        {
            // Uniform within value plus or minus variance: 10 with a variance of 2 gives anything
            // from 8 to 12.
            return value + variance * ((float)_random.NextDouble() * 2 - 1);
        }

        private static Vector4 vary(Vector4 value, Vector4 variance)
        {
            // Each colour channel is clamped to 0..1 after varying.
            return Vector4.Clamp(new Vector4(vary(value.X, variance.X), vary(value.Y, variance.Y),
                vary(value.Z, variance.Z), vary(value.W, variance.W)), Vector4.Zero, Vector4.One);
        }

        private static Particle newParticle(ParticleResource res)
        {
            var p = new Particle();
            // Life is kept above zero because the per-second deltas below divide by it.
            p.life = Math.Max(0.0001f, vary(res.lifespan, res.lifespanVariance));
            p.position = new Vector2(vary(0, res.sourcePositionVariance.X), vary(0, res.sourcePositionVariance.Y));
            p.start = Vector2.Zero;

            var angle = MathHelper.ToRadians(vary(res.angle, res.angleVariance));
            var speed = vary(res.speed, res.speedVariance);
            // Sin is negated to turn the y-up design angle into the screen's y-down, so 90 degrees
            // points up on screen.
            p.velocity = new Vector2((float)Math.Cos(angle), -(float)Math.Sin(angle)) * speed;
            p.radialAcceleration = vary(res.radialAcceleration, res.radialAccelVariance);
            p.tangentialAcceleration = vary(res.tangentialAcceleration, res.tangentialAccelVariance);

            p.emitRadius = vary(res.maxRadius, res.maxRadiusVariance);
            // In radial mode, the radius moves from maxRadius to minRadius over the particle's
            // life: 100 to 0 over 2 s is -50 per second.
            p.emitRadiusDelta = (res.minRadius - p.emitRadius) / p.life;
            p.emitRotation = angle;
            p.emitRotationDelta = MathHelper.ToRadians(vary(res.rotatePerSecond, res.rotatePerSecondVariance));

            p.size = Math.Max(0, vary(res.startSize, res.startSizeVariance));
            // Size, rotation and colour are each kept as a start value plus a per-second rate that
            // reaches the finish value as life runs out.
            p.sizeDelta = (Math.Max(0, vary(res.finishSize, res.finishSizeVariance)) - p.size) / p.life;
            p.rotation = MathHelper.ToRadians(vary(res.rotationStart, res.rotationStartVariance));
            p.rotationDelta = (MathHelper.ToRadians(vary(res.rotationEnd, res.rotationEndVariance)) - p.rotation) / p.life;

            p.color = vary(res.startColor, res.startColorVariance);
            p.colorDelta = (vary(res.finishColor, res.finishColorVariance) - p.color) / p.life;
            return p;
        }

        private void advance(Particle p, float dt)
        {
            if (_resource.emitterType == EmitterType.RADIAL)
            {
                p.emitRotation += p.emitRotationDelta * dt;
                p.emitRadius += p.emitRadiusDelta * dt;
                // Radial particles circle their start point at emitRadius, with y flipped as at
                // emission.
                p.position = p.start - new Vector2((float)Math.Cos(p.emitRotation), -(float)Math.Sin(p.emitRotation)) * p.emitRadius;
            }
            else
            {
                // Gravity mode: radial points from the start point to the particle, and tangential
                // is that direction turned a quarter turn; a particle sitting on its start point
                // gets no radial push.
                var radial = p.position - p.start;
                if (radial != Vector2.Zero)
                    radial.Normalize();
                var tangential = new Vector2(-radial.Y, radial.X) * p.tangentialAcceleration;
                // Gravity's y is flipped from the design's y-up.
                var gravity = new Vector2(_resource.gravity.X, -_resource.gravity.Y);
                p.velocity += (radial * p.radialAcceleration + tangential + gravity) * dt;
                p.position += p.velocity * dt;
            }
            p.size = Math.Max(0, p.size + p.sizeDelta * dt);
            p.rotation += p.rotationDelta * dt;
            p.color = Vector4.Clamp(p.color + p.colorDelta * dt, Vector4.Zero, Vector4.One);
        }

        public override void draw()
        {
            // Only the first frame of the texture is drawn; a missing frame, or one with zero
            // width, draws nothing.
            if (_particles.Count == 0 || _resource.texture == null)
                return;
            var frame = _resource.texture.frames[0];
            if (frame.texture == null || frame.textureBounds.Width == 0)
                return;

            // Scale, then rotation, then translation to the emitter's position: the same transform
            // that followPosition undoes for a move.
            var transform = Matrix.CreateScale(scale.X * globalScale, scale.Y * globalScale, 1)
                * Matrix.CreateRotationZ(rotation) * Matrix.CreateTranslation(position.X, position.Y, 0);
            var origin = new Vector2(frame.textureBounds.Width / 2f, frame.textureBounds.Height / 2f);
            foreach (var p in _particles)
            {
                // Particle size is in design pixels and becomes a scale of the frame's width: size
                // 32 on a 64-pixel frame gives 0.5 times globalScale, which is then multiplied by
                // the emitter's scale.
                var particleScale = p.size / frame.textureBounds.Width * globalScale;
                // The particle colour tints the emitter's composite colour channel by channel.
                var color = ColorUtil.multiply(compositeColor, new Color(p.color));
                draw(frame.texture, 1f, frame.textureBounds, Vector2.Transform(p.position, transform),
                    rotation + p.rotation, scale * particleScale, origin, color, TextureFlip.NONE);
            }
        }
    }
}

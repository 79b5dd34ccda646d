/*
 * Animates drifting dust: a fixed number of pooled sprites scattered over an area of _size. Each
 * particle moves at a constant velocity that is re-randomised every 1 to 4.5 seconds and reflected
 * at the area edges. All particles are created on initialize, and each update moves, rotates and
 * bounces them. A DustParticle holds the state of one particle, and its sprite position is copied
 * from the particle position after every move.
 */
using System;
using System.Collections.Generic;
using RallaTo.Common.Utils;
using RallaTo.Display;
using Microsoft.Xna.Framework;
using Lightomania.Location.Abstracts;
using RallaTo.Engine.Resources;

namespace Lightomania.Location.Elements.DecorElemets
{
    class LocDustController : LocController
    {
        /// <summary>
        /// Preset counts that callers may pass in; the count actually used is the one given to the
        /// constructor.
        /// </summary>
        public const int LOCATION_PARTICLE_COUNT = 30;
        public const int SCREEN_PARTICLE_COUNT = 40;
        private const float MIN_SPEED = 0.01f;
        private const float MAX_SPEED = 0.5f;

        private const int MIN_CHANGE_TIME = 1000;
        private const int MAX_CHANGE_TIME = 4500;

        private const float MIN_SCALE = 0.5f;
        private const float MAX_SCALE = 1f;

        private readonly Vector2 _size;
        private readonly DisplayContainer _container;

        private readonly SpriteResource _dustParticleResource;
        private List<DustParticle> _particles;
        private int _particleCount;

        public LocDustController(Vector2 size, DisplayContainer container, SpriteResource dustParticleResource, int particleCount)
        {
            _size = size;
            _container = container;
            _dustParticleResource = dustParticleResource;
            _particleCount = particleCount;

            // The capacity is preallocated because exactly _particleCount particles are added on
            // initialize.
            _particles = new List<DustParticle>(particleCount);
        }

        protected override void onInitialize()
        {
            isUpdatable = true;
            for (int i = 0; i < _particleCount; i++)
            {
                _particles.Add(addParticle());
            }
        }

        protected override void onUpdate()
        {
            for (int i = _particles.Count - 1; i >= 0; i--)
            {
                var particle = _particles[i];
                particle.changeTrajectoryTime--;

                particle.position += particle.speed;

                particle.sprite.position = particle.position;
                particle.sprite.rotation += particle.rotationStep;

                // A new trajectory is applied before the edge checks below, so a fresh velocity
                // that points outward is reflected in the same update.
                if (particle.changeTrajectoryTime < 0)
                {
                    changeTrajectory(particle);
                }

                // Each edge check tests the direction as well as the position, so a particle that
                // overshoots flips only once and does not jitter. Example: X = -0.3 with speed.X =
                // -0.2 flips to 0.2; on the next update X is still at or below 0, but the speed is
                // positive, so there is no flip.
                if (particle.position.X <= 0 && particle.speed.X < 0)
                {
                    particle.speed = V(-particle.speed.X, particle.speed.Y);
                }
                if (particle.position.X > _size.X && particle.speed.X > 0)
                {
                    particle.speed = V(-particle.speed.X, particle.speed.Y);
                }
                if (particle.position.Y <= 0 && particle.speed.Y < 0)
                {
                    particle.speed = V(particle.speed.X, -particle.speed.Y);
                }

                if (particle.position.Y > _size.Y && particle.speed.Y > 0)
                {
                    particle.speed = V(particle.speed.X, -particle.speed.Y);
                }
            }
        }

        private void changeTrajectory(DustParticle particle)
        {
            // The delay is drawn in milliseconds and converted to frames for the per-update
            // countdown.
            var t = Stage.timeToFrames(RandomUtil.randomInt(MIN_CHANGE_TIME, MAX_CHANGE_TIME));
            var speed = RandomUtil.randomFloat(MIN_SPEED, MAX_SPEED);
            // Any direction is possible. For example, speed 0.4 and a = π/2 give about (0, 0.4)
            // per update.
            var a = RandomUtil.randomFloat(-Math.PI, Math.PI);

            particle.speed = new Vector2((float)(speed * Math.Cos(a)), (float)(speed * Math.Sin(a)));
            particle.changeTrajectoryTime = t;
        }

        private DustParticle addParticle()
        {
            var startPos = new Vector2(RandomUtil.randomFloat(0, _size.X), RandomUtil.randomFloat(0, _size.Y));

            var particle = new DustParticle();
            // Called before anything else, so speed and changeTrajectoryTime are set before the
            // first update reads them.
            changeTrajectory(particle);
            particle.rotationStep = RandomUtil.randomFloat(-0.05, 0.05);
            particle.position = startPos;

            // Sprites come from a pool rather than being constructed.
            var sprite = Sprite.getFromPool(_dustParticleResource);
            sprite.position = particle.position;
            sprite.scaleXY = RandomUtil.randomFloat(MIN_SCALE, MAX_SCALE);
            particle.sprite = sprite;
            _container.addChild(sprite);

            return particle;
        }
    }

    class DustParticle
    {
        public Sprite sprite;
        public Vector2 speed;
        public Vector2 position;
        public float rotationStep;
        public int changeTrajectoryTime;

        /// <summary>
        /// True only when a sprite is assigned and that sprite reports it is on stage.
        /// </summary>
        public bool isSpriteOnStage
        {
            get { return sprite != null && sprite.isOnStage; }
        }
    }
}

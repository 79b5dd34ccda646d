/*
 * Animates a one-shot burst of pooled sprites. A create overload takes an instance from the pool
 * and sets its resource or resource set, and when the component is added, createSprites gives
 * every particle a random start, speed, direction and lifetime. Each update moves the particles,
 * applies gravity and steps their scale and color linearly over their lifetime. A particle is
 * dropped when its lifetime ends or it falls below LOC_HEIGHT, and the component removes itself
 * and returns to the pool once none are left.
 */
using System;
using System.Collections.Generic;
using RallaTo.Common.Utils;
using RallaTo.Display;
using RallaTo.Engine.Particles;
using RallaTo.Engine.Resources;
using RallaTo.Motion.Properties;
using Lightomania.Location.Abstracts;
using Microsoft.Xna.Framework;

namespace Lightomania.Location.Components {

	internal class ParticlesExplode : LocController {

		/// <summary>
		/// Only the list's initial capacity; createSprites adds particlesCount entries even when
		/// there are more.
		/// </summary>
		public const int MAX_SPRITES = 16;

		public SpriteResource resource;
		public DisplayContainer layer;
		public SpriteResource[] resourceSet;

		private List<ExplodeParticle> _particles;

		public int resourceFrameNum;

		public Vector2 gravity;
		public Vector2 position;
		public Vector2 positionVariance;
		public int particlesCount;

		public float startScale;
		public float endScale;

		public Color startColor;
		public Color endColor;


		public float direction;
		public float directionVariance;
		public float minSpeed;
		public float maxSpeed;

		public int minLifeTime;
		public int maxLifeTime;

		/// <summary>
		/// Scales every per-frame step and the lifetime countdown alike; example: 0.5 makes
		/// particles move and age at half speed, so they travel the same path.
		/// </summary>
		public float speedMult;



		/// <summary>
		/// Exposes speedMult as a float property so it can be animated from outside.
		/// </summary>
		public static readonly FloatProperty<ParticlesExplode> SPEED_MULT = new FloatProperty<ParticlesExplode>( o => o.speedMult, (o, v) => o.speedMult = v );


		public ParticlesExplode() {
			_particles = new List<ExplodeParticle>( MAX_SPRITES);
		}


		public static ParticlesExplode create(SpriteResource resource, DisplayContainer layer) {
			ParticlesExplode emitter = _pool.getObject();
			emitter.resource = resource;
			emitter.resourceSet = null;
			emitter.layer = layer;
			return emitter;
		}

		public static ParticlesExplode create(SpriteResource[] resourceSet, DisplayContainer layer) {
			ParticlesExplode emitter = _pool.getObject();
			emitter.resource = null;
			emitter.resourceSet = resourceSet;
			emitter.layer = layer;
			// With a resource set, each particle gets the next resource in turn, so the count
			// defaults to one particle per resource.
			emitter.particlesCount = resourceSet.Length;
			return emitter;
		}


		public static void initPool( int count ) {
			_pool.precacheObjects( count );
		}


		/// <summary>
		/// Pool init action: resets every tunable field to its default so settings from a previous
		/// burst do not carry over.
		/// </summary>
		private void init() {
			gravity = new Vector2( 0, LocConstants.PARTICLE_GRAVITY );
			position = Vector2.Zero;
			positionVariance = Vector2.Zero;
			particlesCount = 1;
			startScale = 1f;
			endScale = 1f;
			startColor = new Color(1f,1f,1f,1f);
			endColor = new Color(1f,1f,1f,1f);
			direction = 0;
			directionVariance = 0;
			resourceFrameNum = -1;
			minSpeed = 5;
			maxSpeed = 8;
			minLifeTime = 1000;
			maxLifeTime = 1500;
			speedMult = 1;
		}
		

		protected override void onInitialize() {
			isUpdatable = true;
			createSprites();
		}


		protected override void onDispose() {
			foreach( ExplodeParticle particle in _particles ) {
				particle.sprite.detachFromContainer();
			}
			_particles.Clear();
			layer = null;
			base.onDispose();
			_pool.putObject( this );
		}


		protected override void onUpdate() {
			// Iterates backwards so RemoveAt does not shift the particles still to be visited.
			for( int i = _particles.Count - 1; i >= 0; i-- ) {
				ExplodeParticle particle = _particles[i];
				particle.framesToLeave -= speedMult;
				// The countdown runs first; example: a particle with 1 frame left at speedMult 1
				// is removed on that update without moving.
				bool alive = particle.framesToLeave > 0 && particle.position.Y < LOC_HEIGHT;
				if( !alive ) {
					particle.sprite.detachFromContainer();
					_particles.RemoveAt( i );
					continue;
				}
				
				
				// Gravity enters through speedStep, so the speed grows by gravity times speedMult
				// on every update.
				particle.position += speedMult * particle.speed;
				particle.speed += speedMult * particle.speedStep;
				particle.rotation += speedMult * particle.rotationStep;
				particle.size += speedMult * particle.sizeStep;
				particle.color.R += speedMult * particle.colorStep.R;
				particle.color.G += speedMult * particle.colorStep.G;
				particle.color.B += speedMult * particle.colorStep.B;
				particle.color.A += speedMult * particle.colorStep.A;

				particle.sprite.position = particle.position;
				particle.sprite.rotation = particle.rotation;
				particle.sprite.color = particle.color.toColor();
				particle.sprite.scaleXY = particle.size;

				// ExplodeParticle is a struct, so the changed copy must be written back to the
				// list.
				_particles[i] = particle;
			}

			// An empty list, including a burst created with zero particles, ends the effect on the
			// next update.
			if( _particles.Count == 0 ) {
				removeSelf();
			}
		}


		private void createSprites() {
			for( int i = 0; i < particlesCount; i++ ) {
				if( resourceSet != null ) {
					// Resources from the set are reused in rotation when there are more particles
					// than resources.
					resource = resourceSet[i % resourceSet.Length];
				}
				_particles.Add( createParticle( i, resource ) );
			}
		}


		private ExplodeParticle createParticle( int particleNum, SpriteResource particleResource ) {
			float speed = RandomUtil.randomFloat( minSpeed, maxSpeed );
			// The angle is uniform over a window of directionVariance centered on direction;
			// example: direction pi/2 with variance pi/2 gives angles from pi/4 to 3pi/4.
			float direct = RandomUtil.randomFloat( direction - 0.5 * directionVariance, direction + 0.5 * directionVariance );
			int framesToLeave = Stage.timeToFrames( RandomUtil.randomInt( minLifeTime, maxLifeTime ) );

			// Size and color change linearly to their end values over the particle's lifetime;
			// example: start scale 1 and end scale 0 over 60 frames give a step of -1/60. Color
			// byte channels are divided by 255 to match the float color.
			ExplodeParticle particle = new ExplodeParticle {
				position = new Vector2( RandomUtil.randomFloat( position.X - 0.5f * positionVariance.X, position.X + 0.5f * positionVariance.X ), RandomUtil.randomFloat( position.Y - 0.5f * positionVariance.Y, position.Y + 0.5f * positionVariance.Y ) ),
				speed = new Vector2( (float) ( speed * Math.Cos( direct ) ), (float) ( speed * Math.Sin( direct ) ) ),
				speedStep = gravity,
				rotationStep = RandomUtil.randomFloat( -0.05, 0.05 ),
				framesToLeave = framesToLeave,
				size = startScale, sizeStep = ( endScale - startScale ) / framesToLeave,
				color = Color4f.fromColor( startColor ),
				colorStep = new Color4f( ( endColor.R / 255f - startColor.R / 255f ) / framesToLeave,
										( endColor.G / 255f - startColor.G / 255f ) / framesToLeave,
										( endColor.B / 255f - startColor.B / 255f ) / framesToLeave,
										( endColor.A / 255f - startColor.A / 255f ) / framesToLeave ),
				sprite = Sprite.getFromPool( particleResource ),
		};

			// A negative resourceFrameNum spreads frames across particles by index; otherwise
			// every particle shows that fixed frame.
			particle.sprite.currentFrame = resourceFrameNum < 0 ? particleNum % particle.sprite.totalFrames : resourceFrameNum;
			particle.sprite.position = particle.position;
			particle.sprite.rotation = particle.rotation;
			particle.sprite.color = particle.color.toColor();
			// Added at index 0 of the layer, below the layer's existing children.
			layer.addChildAt( particle.sprite, 0 );

			return particle;
		}


		public List<ExplodeParticle> particles { get { return _particles; } }


		/// <summary>
		/// The pool builds new instances with create and runs init as its init action.
		/// </summary>
		private static readonly ObjectPool<ParticlesExplode> _pool = new ObjectPool<ParticlesExplode>() { objectFactory = create , initAction = init };


		private static ParticlesExplode create() {
			return new ParticlesExplode();
		}


		private static void init(ParticlesExplode it) {
			it.init();
		}


	}

}

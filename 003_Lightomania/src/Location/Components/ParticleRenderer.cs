/*
 * Keeps a particle emitter attached to a layer and tracking a position and rotation. onInitialize
 * creates the emitter, and each update moves it to the position plus the offset rotated by the
 * current angle. The renderer removes itself once the emitter leaves the stage.
 */
using RallaTo.Display;
using RallaTo.Engine.Core;
using RallaTo.Engine.Data;
using RallaTo.Engine.Particles;
using RallaTo.Engine.Resources;
using Microsoft.Xna.Framework;

namespace Lightomania.Location.Components {

	internal class ParticleRenderer : Component {

		public Position position;
		public Rotation rotation;

		public Vector2 positionOffset = Vector2.Zero;
		public float rotationOffset = 0;

		private readonly ParticleResource _resource;
		private readonly DisplayContainer _layer;

		private ParticlesEmitter _emitter;


		public ParticleRenderer( ParticleResource resource, DisplayContainer layer ) {
			_resource = resource;
			_layer = layer;
		}


		protected override void onInitialize() {
			isUpdatable = true;
			_emitter = ParticlesEmitter.create( _resource );
			// Pooling is off while the renderer owns the emitter; onDispose decides when it goes
			// back.
			_emitter.autoPutToPool = false;
			_layer.addChild( _emitter );
			updateEmitterPosition();
		}

		protected override void onDispose() {
			base.onDispose();

			// An active emitter finishes its particles and then pools itself, while an idle one is
			// returned to the pool at once.
			if( _emitter.isActive ) {
				_emitter.autoPutToPool = true;
				_emitter.stop();
			}
			else {
				_emitter.putToPool();
			}
			_emitter = null;
		}

		protected override void onUpdate() {
			if( _emitter.isOnStage ) {
				updateEmitterPosition();
			}
			else {
				removeSelf();
			}
		}

		private void updateEmitterPosition() {
			float angle = rotation == null ? 0 : (float)rotation.angle;
			// The offset turns with the rotation; example: offset (10, 0) at angle pi/2 becomes
			// (0, 10).
			Vector2 diff = Vector2.Transform( positionOffset, Matrix.CreateRotationZ( angle ) );
			// With no position, the emitter sits at the rotated offset alone.
			_emitter.position = position == null ? diff : position.toVector() + diff;
			_emitter.rotation = angle + rotationOffset;
		}


		public void stopEmitter()
		{
			if( _emitter != null )
				_emitter.stop();
			
		}


		public ParticlesEmitter emitter { get { return _emitter; } }


	}

}

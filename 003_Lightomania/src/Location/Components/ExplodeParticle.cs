/*
 * Holds the per-particle state for ParticlesExplode: the current position, speed, rotation, size
 * and color, their per-frame steps, the remaining lifetime, and the sprite that displays them.
 */
using RallaTo.Display;
using RallaTo.Engine.Particles;
using Microsoft.Xna.Framework;

namespace Lightomania.Location.Components {

	struct ExplodeParticle {

		public Sprite sprite;

		public Vector2 position;
		public Vector2 speed;
		public Vector2 speedStep;

		public float rotation;
		public float rotationStep;

		public float size;
		public float sizeStep;

		public float framesToLeave;

		public Color4f color;
		public Color4f colorStep;

	    public bool isSpriteOnStage
	    {
	        get
	        {
	            // Null-checked, so a particle without a sprite counts as off stage.
	            return sprite != null && sprite.isOnStage;
	        }
	    }
	}

}

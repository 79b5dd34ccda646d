/*
 * Thorn physics entity that holds a sprite renderer reference and two local float offsets.
 */
using RallaTo.Engine.Renderers;
using Lightomania.Location.Abstracts;

namespace Lightomania.Location.Elements.Thorn
{
	internal class ThornEntity : PhysicsEntity
	{
		public SpriteRenderer stickyRenderer;

		public float localDx;
		public float localDy;
	}
}

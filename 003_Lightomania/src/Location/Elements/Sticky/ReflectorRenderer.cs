/*
 * Sprite renderer whose rotation is recomputed on every update from the angle between a target
 * position and its own position, so it stays turned toward the target.
 */
using System;
using RallaTo.Engine.Data;
using RallaTo.Engine.Renderers;
using RallaTo.Engine.Resources;
using Lightomania.Location.Abstracts;
using Lightomania.Utils;
using Microsoft.Xna.Framework;

namespace Lightomania.Location.Elements.Sticky
{
    internal class ReflectorRenderer : SpriteRenderer
    {
        private readonly Position _targetPosition;

        public ReflectorRenderer(SpriteResource resource, Position targetPosition) : base(resource)
        {
            _targetPosition = targetPosition;
        }

        override protected void onUpdate()
        {
            // Reads the target's vector each update and sets rotation before the base update runs,
            // so the value is current when the sprite is drawn.
            rotation = (float) (Math.PI * 3 / 2 - Geom.getAngle(_targetPosition.vector, position));
            base.onUpdate();
        }
    }
}

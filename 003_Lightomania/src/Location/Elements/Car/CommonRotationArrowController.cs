/*
 * Each update, sets the owner part's drawn angle from the line between parts [0] and [2]. Because
 * of this, all parts render aligned along the whole arrow whatever their own physics rotation is.
 */
using System.Collections.Generic;
using RallaTo.Engine.Core;
using RallaTo.Engine.Data;
using Lightomania.Utils;

namespace Lightomania.Location.Elements.Car
{
    internal class CommonRotationArrowController : Component
    {
        private readonly List<ArrowPartEntity> _arrowParts;
        private readonly ArrowPartEntity _ownerPart;

        private double middleRotation
        {
            get
            {
                // The angle is offset by PI/2 from Geom.getAngle of the two world centers.
                return System.Math.PI / 2 - Geom.getAngle(_arrowParts[0].body.worldCenter, _arrowParts[2].body.worldCenter);
            }
        }

        public CommonRotationArrowController(List<ArrowPartEntity> arrowParts, ArrowPartEntity ownerPart)
        {
            _arrowParts = arrowParts;
            _ownerPart = ownerPart;
        }

        protected override void onInitialize()
        {
            isUpdatable = true;
            // A render rotation is created once here, so onUpdate only rewrites its angle.
            _ownerPart.renderer.renderRotation = new Rotation();
        }

        protected override void onUpdate()
        {
            _ownerPart.renderer.renderRotation.angle = middleRotation;
        }
    }

}

/*
 * Draws the middle arrow part at the midpoint of the two outer parts, whatever the middle part's
 * physics position is.
 */
using System.Collections.Generic;
using RallaTo.Engine.Core;
using RallaTo.Engine.Data;
using Microsoft.Xna.Framework;

namespace Lightomania.Location.Elements.Car
{
    class MiddleArrowPositionController : Component
    {
        private readonly List<ArrowPartEntity> _arrowParts;
        private Position _positionA;
        private Position _positionB;
        private Position _positionC;

        public MiddleArrowPositionController(List<ArrowPartEntity> arrowParts)
        {
            _arrowParts = arrowParts;
        }

        protected override void onInitialize()
        {
            // The render position is created once and kept in _positionB, which onUpdate then
            // writes into.
            _arrowParts[1].renderer.renderPosition = new Position(0, 0);
            _positionA = _arrowParts[0].position;
            _positionB = _arrowParts[1].renderer.renderPosition;
            _positionC = _arrowParts[2].position;
            isUpdatable = true;
        }

        protected override void onUpdate()
        {
            // For example, outer parts at (0, 0) and (100, -40) place the middle part at (50,
            // -20).
            _positionB.x = (_positionA.x + _positionC.x) / 2;
            _positionB.y = (_positionA.y + _positionC.y) / 2;
        }
    }
}

/*
 * Fills a given area with the menu background, centered and stretched vertically only when it is
 * shorter than the area. addHole overlays a ventilation hole, a background sprite and an animated
 * clip, at a fixed point.
 */
using Lightomania.Abstracts;
using Microsoft.Xna.Framework;
using Lightomania.Bundles;
using Lightomania.Display;
using RallaTo.Display;
using RallaTo.Motion;
using RallaTo.Common.Utils;
using RallaTo.UserInterface.Controls;

namespace Lightomania.UserInterface.Controls
{
    class CaveBackground : AppControl
    {
        public CaveBackground(Vector2 backSize)
        {
            size = backSize;
            createBack();
        }


        /// <summary>
        /// The position is static and shared by every instance, so each call to addHole puts its
        /// hole at the same spot.
        /// </summary>
        private static Vector2 _holePosition = V(120, 193);

        /// <summary>
        /// Each call adds another background and clip pair; earlier ones are never removed.
        /// </summary>
        public void addHole()
        {
            var hole = new MovieClip(CommonBundle.ventilation_hole);

            var sprite = new Sprite(CommonBundle.ventilation_hole_back)
            {
                parent = this,
                position = _holePosition,
                scaleXY = 2
            };

            hole.parent = this;
            hole.position = _holePosition;
        }



        private void createBack()
        {
            var back = new Sprite(CommonBundle.menu_back);

            // Only the height is scaled; for example, a 600-high image in an 800-high area gets
            // scaleY 800/600 ≈ 1.33, and the width keeps its scale.
            if (back.size.Y < size.Y)
            {
                back.scaleY = size.Y / back.size.Y;
            }

            back.position = DisplayObject.V(
                (size.X - back.width) * 0.5,
                (size.Y - back.height) * 0.5);
            back.parent = this;
        }
    }
}

/*
 * Layout, physics and collision constants shared by a location: screen-sized dimensions, a floor
 * line, small tuning values, and Farseer collision categories that keep characters apart from fake
 * fixtures.
 */
using FarseerPhysics.Dynamics;
using Lightomania.Abstracts;
using Microsoft.Xna.Framework;

namespace Lightomania.Location
{
    // ReSharper disable once InconsistentNaming
    internal class LocConstants
    {
        /// <summary>
        /// Read once from AppContext.appSize when the class is first used, so appSize must already
        /// hold the screen size by then.
        /// </summary>
        public static readonly int LOC_WIDTH = (int)AppContext.appSize.X;
        public static readonly int LOC_HEIGHT = (int)AppContext.appSize.Y;
        public static readonly int BASE_BACK_HEIGHT = 1024;
        public static readonly Vector2 LOC_SIZE = new Vector2(LOC_WIDTH, LOC_HEIGHT);
        public static readonly float PARTICLE_GRAVITY = 0.2f;
        public static readonly float ZERO_EPSILON = 0.0000000001f;
        public static readonly float UI_BUTTONS_SCALE = 0.8f;
        public static readonly int FLOOR_POSITION = 920;

        public static readonly Category CHAR_COLLISION_CATEGORY = Category.Cat1;
        /// <summary>
        /// Characters mask out Cat3, the fake-fixture category, so a character and a fake fixture
        /// never touch even though fake fixtures accept every category.
        /// </summary>
        public static readonly Category CHAR_COLLIDE_WITH_CATEGORY = Category.All & ~Category.Cat3;

        public static readonly Category FAKE_FIXTURE_COLLISION_CATEGORY = Category.Cat3;
        public static readonly Category FAKE_FIXTURE_COLLIDE_WITH_CATEGORY = Category.All;

        public static readonly Rectangle SHADOW_LOC_BOUNDS = new Rectangle(0 * LOC_WIDTH, 0 * LOC_HEIGHT, LOC_WIDTH, LOC_HEIGHT);
    }
}

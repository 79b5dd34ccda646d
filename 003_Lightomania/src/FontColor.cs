/*
 * Holds named static text colors; because every field is static, no instance is needed to use
 * them.
 */
using Microsoft.Xna.Framework;

namespace Lightomania
{
    class FontColor
    {
        public FontColor()
        {
        }

        /// <summary>
        /// Colors built from three arguments are fully opaque; the four-argument ones below have
        /// alpha 100.
        /// </summary>
        public static readonly Color WHITE = new Color(255, 255, 255);
        public static readonly Color GREEN = new Color(0, 255, 0);
        public static readonly Color RED = new Color(255, 0, 0);
        public static readonly Color BLACK = new Color(0, 0, 0);
        public static readonly Color YELLOW = new Color(255, 204, 0);
        public static readonly Color ORANGE = new Color(255, 153, 0);
        public static readonly Color GRAY = new Color(200, 200, 200);
        public static readonly Color DARK_BROWN = new Color(51, 6, 2);
        /// <summary>
        /// BLUE_SHADOW and LEVEL_COMPLETE_CAPTION_SHADOW hold identical values as separate fields,
        /// so changing one leaves the other as it is.
        /// </summary>
        public static readonly Color BLUE_SHADOW = new Color(51, 0, 102, 100);
        public static readonly Color SHOP_RED = new Color(205, 1, 0);
        public static readonly Color SHOP_YELLOW = new Color(255, 255, 0);
        public static readonly Color SHOP_GRAY = new Color(104, 104, 104);
        public static readonly Color PAPER_WING_COUNT = new Color(153, 113, 66);

        public static readonly Color LEVEL_BUTTON_BLUE = new Color(0, 0, 102);
        public static readonly Color LEVEL_BUTTON_BLUE2 = new Color(0, 67, 175);
        public static readonly Color LEVEL_COMPLETE_CAPTION_SHADOW = new Color(51, 0, 102, 100);
    }
}

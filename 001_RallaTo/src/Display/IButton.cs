/*
 * A button contract with press, release and leave callbacks and a rectangular hit area.
 */
using Microsoft.Xna.Framework;

namespace RallaTo.Display
{
    public interface IButton
    {
        void onButtonPress();

        void onButtonRelease();

        void onButtonLeave();

        Rectangle hitArea { get; }
    }
}

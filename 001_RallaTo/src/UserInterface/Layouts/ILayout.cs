/*
 * A layout contract that applies an arrangement to a ControlBase container and measures the
 * container's size as a Vector2.
 */
using Microsoft.Xna.Framework;

using RallaTo.UserInterface.Controls;

namespace RallaTo.UserInterface.Layouts
{
    public interface ILayout
    {
        void apply(ControlBase container);

        Vector2 measureSize(ControlBase container);
    }
}

/*
 * Horizontal scroll bar: the button moves along x. Its drag bounds start at minPosition and span
 * distance plus the button width, at the button's own y and height. Vertical dragging is locked.
 */
using RallaTo.Display;

namespace Lightomania.UserInterface.ScrollBar {
  class HorizontalScrollBar:ScrollBar {
    public HorizontalScrollBar(MovieClip content) : base(content) {}

    protected override void applyScrollBounds() {
      dragController.bounds = new Microsoft.Xna.Framework.Rectangle((int)minPosition, (int)scrollButton.y, (int)(distance + buttonSize), (int)scrollButton.height);
      dragController.lockVertical = true;
    }

    protected override double buttonPosition {
      get {
        return scrollButton.x;
      }
      set {
        scrollButton.x = (float)value;
      }
    }

    protected override double linePosition {
      get {
        return line.x;
      }
    }

    /// <summary>
    /// Widths are truncated to whole pixels.
    /// </summary>
    protected override int buttonSize {
      get {
        return (int)scrollButton.width;
      }
    }

    protected override int lineSize {
      get {
        return (int)line.width;
      }
    }
  }
}

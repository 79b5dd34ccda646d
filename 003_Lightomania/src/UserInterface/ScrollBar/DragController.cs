/*
 * Lets the user drag a display container with the pointer. A hit area sized to the container's
 * internal bounds starts a drag on press. While dragging, each frame moves the container so the
 * grab point follows the cursor, clamped to bounds if set and locked per axis if asked. On release
 * the controller detaches from the frame and release events. startEvent, dragEvent and finishEvent
 * report the start, each frame in which the position changed, and the end.
 */
using RallaTo.Common.Events;
using RallaTo.Display;
using RallaTo.Display.Utils;

using Microsoft.Xna.Framework;

namespace Lightomania.UserInterface.ScrollBar {
  public class DragController {
    
    private DisplayContainer _content;
    private Sprite _boundsDebugSprite;
    private float _dX;
    private float _dY;
    public bool lockHorizontal;
    public bool lockVertical;
    /// <summary>
    /// Area, in the content's parent coordinates, that the content's internal bounds must stay
    /// inside; Rectangle.Empty turns clamping off.
    /// </summary>
    public Rectangle bounds;
    public bool enabled = true;
    private float _startX;
    private float _startY;
    public EventSender<DragController> startEvent = new EventSender<DragController>();
    public EventSender<DragController> finishEvent = new EventSender<DragController>();
    public EventSender<DragController> dragEvent = new EventSender<DragController>();
    private int _newX;
    private int _newY;
    private bool _positionChanged;
    
    private HitArea _hitArea = new HitArea();

    public DragController(DisplayContainer content) {
      _content = content;
      
      Rectangle bounds = _content.internalBounds;
      _content.addChild(_hitArea);

      _content.validateDisplayObject();
      _hitArea.size = GeomUtil.sizeVector(bounds);
      _hitArea.size = new Vector2(bounds.Width, bounds.Height);

      _hitArea.position = new Vector2(bounds.X, bounds.Y);

      _startX = _content.x;
      _startY = _content.y;

      _hitArea.pressEvent += onPress;
    }

    void onPress(HitArea hitArea) {
      if (enabled) {
        startDrag();
      }
    }

    public void startDrag() {
      _startX = _content.x;
      _startY = _content.y;

      Vector2 localCursorPosition = _content.parent.globalToLocal(Stage.input.cursorPosition);

      // Offset between the cursor and the content origin in parent space, kept so the content does
      // not jump to the cursor when a drag starts.
      _dX = localCursorPosition.X - (float)_content.x;
      _dY = localCursorPosition.Y - (float)_content.y;

      Stage.enterFrameEvent += onUpdate;
      Stage.input.releaseEvent += onRelease;

      startEvent.dispatch(this);
    }

    public void undo() {
      _content.x = _startX;
      _content.y = _startY;
    }

    private void onUpdate() {
      checkPosition();

      if(_positionChanged) {
        _positionChanged = false;
        dragEvent.dispatch(this);  
      }      
    }

    private void checkPosition() {
      float lastX = _content.x;
      float lastY = _content.y;

      Vector2 localCursorPosition = _content.parent.globalToLocal(Stage.input.cursorPosition);

      if (!lockHorizontal) {
        // Coordinates are truncated to whole pixels. For a locked axis the stored value is left as
        // it was and is not applied.
        _newX = (int)(localCursorPosition.X - _dX);
      }

      if (!lockVertical) {
        _newY = (int)(localCursorPosition.Y - _dY);
      }

      if (bounds != Rectangle.Empty) {
        checkBounds();
      }

      if (!lockHorizontal) {
        _content.x = _newX;
      }

      if (!lockVertical) {
        _content.y = _newY;
      }

      if (_content.x != lastX || _content.y != lastY) {
        _positionChanged = true;
      }
    }

    private void checkBounds() {
      // Example: bounds.Left 10, internalBounds.Left 0 and _newX 4 put the left edge at 4, so
      // _newX grows by 6 to 10. The left and top checks come first, so content wider than the
      // bounds is aligned to the left edge.
      Rectangle objectBounds = new Rectangle(_newX + _content.internalBounds.Left, _newY + _content.internalBounds.Top, _content.internalBounds.Width, _content.internalBounds.Height);
      
      if (!lockHorizontal) {
        if (objectBounds.Left < bounds.Left) {
          _newX += bounds.Left - objectBounds.Left;
        }
        else if (objectBounds.Right > bounds.Right) {
          _newX += bounds.Right - objectBounds.Right;
        }
      }

      if (!lockVertical) {
        if (objectBounds.Top < bounds.Top) {
          _newY += bounds.Top - objectBounds.Top;
        }
        else if (objectBounds.Bottom > bounds.Bottom) {
          _newY += bounds.Bottom - objectBounds.Bottom;
        }
      }
    }
    
    private void onRelease() {
      Stage.enterFrameEvent -= onUpdate;
      Stage.input.releaseEvent -= onRelease;

      finishEvent.dispatch(this);
    }

    public HitArea hitArea {
      get {
        return _hitArea;
      }
    }
  }
}

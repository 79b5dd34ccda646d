/*
 * Turns a movie clip with a line child and a scroller button child into a scroll bar whose
 * position is a fraction from 0 to 1. Setup reads the two children, works out the travel range
 * from their layout, and attaches a drag controller. Dragging maps the button position back to the
 * fraction, and setting scrollPosition moves the button. The axis-specific members are virtual and
 * return 0 here, so a subclass supplies position, size and drag bounds.
 */
using System;

using RallaTo.Common.Events;
using RallaTo.Common.Utils;
using RallaTo.Display;
using RallaTo.Motion;
using RallaTo.UserInterface;
using RallaTo.UserInterface.Controls;

namespace Lightomania.UserInterface.ScrollBar {
  public class ScrollBar:ControlBase {
    private const string LINE = "mcLine";
    private const string SCROLLER = "btnScroller";
    
    public event Action<ScrollBar> changeEvent;

    protected MovieClip line;
    protected DisplayContainer scrollButton;
    protected DragController dragController;
    protected double minPosition;
    protected double distance;
    private readonly MovieClip _content;
    private double _scrollPosition;
        
    public ScrollBar(MovieClip content) {
      _content = content;
      _content.parent = this;
      validateControl();
      
      initialize();      
    }

    protected void initialize() {
      initElements();
      initPosition();
      initController();

      updateButton();
    }

    private void initElements() {
      line = (MovieClip)_content[LINE];
      scrollButton = (MovieClip)_content[SCROLLER];
    }

    private void initController() {
      dragController = new DragController(scrollButton);
      dragController.dragEvent.addListener(onDrag);

      applyScrollBounds();
    }

    private void initPosition() {
      // The button keeps its starting gap from the line at both ends: a line at x 0 with width 200
      // and a button at x 5 with width 20 give minPosition 5 and distance 170.
      double padding = buttonPosition - linePosition;
      minPosition = linePosition + padding;

      distance = lineSize - buttonSize - 2 * padding;
    }

    void onDrag(DragController dragController) {
      updatePosition();
      refinePosition();
      EventUtil.dispatch(changeEvent, this);
    }

    private void refinePosition() {
      // Snaps values within 0.01 of either end, so 0.995 becomes 1 and 0.004 becomes 0.
      if (_scrollPosition > 0.99) {
        _scrollPosition = 1;
      }
      else if (_scrollPosition < 0.01) {
        _scrollPosition = 0;
      }
    }

    protected void applyEnabled() {
      scrollButton.visible = enabled;
    }

    private void updatePosition() {
      // With the layout above, a button at x 90 gives (90 - 5) / 170 = 0.5.
      _scrollPosition = (buttonPosition - minPosition) / distance;
    }

    private void updateButton() {
      buttonPosition = minPosition + _scrollPosition * distance;
    }

    protected virtual void applyScrollBounds() { }

    protected virtual double buttonPosition {
      get {
        return 0;
      }

      set { }
    }

    protected virtual double linePosition {
      get {
        return 0;
      }
    }

    protected virtual int buttonSize {
      get {
        return 0;
      }
    }

    protected virtual int lineSize {
      get {
        return 0;
      }
    }

    public HitArea getButtonHitArea {
      get {
        return dragController.hitArea;
      }
    }

    public virtual double scrollPosition {
      get {
        return _scrollPosition;
      }

      set {
        _scrollPosition = MathUtil.claimFloat(value, 0f, 1f);
        updateButton();
      }
    }

    public bool isScrolling() {
      return dragController.enabled;
    }
  }
}

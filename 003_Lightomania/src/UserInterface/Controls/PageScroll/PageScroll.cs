/*
 * Lays out pages side by side in one container, lets the user drag that container sideways and
 * then snaps it to a page. While this control is on stage it listens to global press and release.
 * A press records the cursor and container positions, stops any running snap tween and makes the
 * container follow the cursor every frame. A release ends that and picks the next, previous or
 * nearest page, then tweens the container so that page sits at x = 0 of this control. Setting
 * activePage deselects the old page, selects the new one and raises activePageChangedEvent.
 */
using System;
using System.Collections.Generic;
using RallaTo.Common.Utils;
using RallaTo.Display;
using RallaTo.Motion;
using RallaTo.Motion.Properties;
using Lightomania.Abstracts;
using Lightomania.Bundles;
using Microsoft.Xna.Framework;
using RectangleF = RallaTo.Common.Struct.Geom.RectangleF;

namespace Lightomania.UserInterface.Controls.PageScroll
{
    class PageScroll : AppControl
    {
        /// <summary>
        /// Drag distance, in units unscaled by the stage root, past which a release switches to the
        /// neighbouring page; e.g. dragging 80 to the left gives a delta of -80, which is below
        /// -50, so the next page is chosen.
        /// </summary>
        private const int MOVE_TO_NEXT_PACK_DELTA = 50;
        /// <summary>
        /// Length of the snap tween, passed to TweenUtil.tweenSelf.
        /// </summary>
        private const int MOVE_TWEEN_DURATION = 400;

        public event Action moveStartsEvent;
        public event Action moveFinishEvent;
        public event Action activePageChangedEvent;
        /// <summary>
        /// List order is the left-to-right order of the pages; addPage derives each page's x from
        /// its index, so pages should be added through it.
        /// </summary>
        public List<PageRendererBase> pages = new List<PageRendererBase>();

        /// <summary>
        /// Horizontal gap between neighbouring pages, added to the page width.
        /// </summary>
        private int _pageRendersInterval;
        private readonly bool _playPageSound;
        private PageRendererBase _activePage;
        /// <summary>
        /// Cursor and container positions saved on press; cursorDeltaX and moveContainer measure
        /// the drag from these.
        /// </summary>
        private Vector2 _clickCursorPos = new Vector2(0);
        private Vector2 _clickContainerPos;
        private DisplayContainer _pageContainer = new DisplayContainer();
        /// <summary>
        /// Only X is read, as the page width used for spacing.
        /// </summary>
        private Vector2 _pageBounds;
        private bool _scrollEnabled = true;

        public PageScroll(Vector2 pageBounds, int interval, bool playPageSound = true)
        {
            _pageRendersInterval = interval;
            _playPageSound = playPageSound;
            _pageBounds = pageBounds;
            construct();
        }

        public void addPage(PageRendererBase page)
        {
            pages.Add(page);
            // A page is placed after all earlier ones; e.g. width 400 and interval 20 put the
            // third page at x = 2 * 420 = 840.
            page.position = DisplayObject.V((pages.Count - 1) * (_pageBounds.X + _pageRendersInterval), 0);
            page.parent = _pageContainer;
            page.pageScroll = this;
        }

        #region Private Methods

        private void construct()
        {
            _pageContainer.parent = this;
            // Input handlers are attached only while on stage and removed again on leaving it.
            addedToStageEvent += onAddToStage;
            removedFromStageEvent += onRemoveFromStage;
        }

        private void onAddToStage(DisplayObject obj)
        {
            Stage.input.pressEvent += onGlobalPress;
            Stage.input.releaseEvent += onGlobalRelease;
        }

        private void onRemoveFromStage(DisplayObject obj)
        {
            Stage.input.pressEvent -= onGlobalPress;
            Stage.input.releaseEvent -= onGlobalRelease;
        }

        private void onGlobalPress()
        {
            // Any press on the stage starts a drag, not only a press on this control.
            if (!_scrollEnabled) return;
            moveContainerState();
        }
        private void onGlobalRelease()
        {
            if (!_scrollEnabled) return;

            stopMoveContainer();
            EventUtil.dispatch(moveFinishEvent);
        }

        private void moveContainerState()
        {
            // Divides by the root scale so the drag delta matches container units.
            _clickCursorPos = Stage.input.cursorPosition * 1f / Stage.root.scaleXY;
            _clickContainerPos = _pageContainer.position;

            // Stops a snap still in progress so the drag starts from where the container is now.
            TweenUtil.removeSelfTweens(_pageContainer);

            startMoveContainer();
            EventUtil.dispatch(moveStartsEvent);
        }

        private void startMoveContainer()
        {
            enterFrameEvent += moveContainer;
        }

        private void stopMoveContainer()
        {
            enterFrameEvent -= moveContainer;
            // A negative delta means the cursor moved left, which pulls in the next page; the
            // index check keeps the last page from moving past the end.
            if (cursorDeltaX() < -MOVE_TO_NEXT_PACK_DELTA && pages.IndexOf(activePage) != pages.Count - 1)
            {
                moveToNextPage();
            }
            else if (cursorDeltaX() > MOVE_TO_NEXT_PACK_DELTA && pages.IndexOf(activePage) != 0)
            {
                moveToPrevPage();
            }
            else
            {
                // Short drags, and drags toward an edge that has no page, snap to the nearest
                // page, which may be the current one.
                moveToNearestPage();
            }
        }

        private void moveToNextPage()
        {
            PageRendererBase nextPack = pages[pages.IndexOf(activePage) + 1];
            // The transition sound plays only when the chosen page differs from the current one.
            if (nextPack != activePage && _playPageSound)
            {
                SoundHelper.playUi(SoundRes.level_select_transition, false);
            }
            activePage = nextPack;
            moveToActivePage();
        }

        private void moveToPrevPage()
        {
            PageRendererBase prevPack = pages[pages.IndexOf(activePage) - 1];

            if(prevPack != activePage && _playPageSound)
            {
                SoundHelper.playUi(SoundRes.level_select_transition, false);
            }
            activePage = prevPack;
            moveToActivePage();
        }

        private void moveToNearestPage()
        {
            PageRendererBase nearestPackIcon = findNearestPage();
            if(activePage != nearestPackIcon && _playPageSound)
            {
                SoundHelper.playUi(SoundRes.level_select_transition, false);
            }
            activePage = nearestPackIcon;
            moveToActivePage();
        }

        public void moveToActivePage()
        {
            // The target x moves the active page onto this control's origin; e.g. container at
            // -300 and page at 840 give an offset of 540, so the container tweens to -840.
            TweenUtil.tweenSelf(_pageContainer, MOVE_TWEEN_DURATION, DisplayObject.POSITION, DisplayObject.V(_pageContainer.x - calcOffset(activePage), _pageContainer.y));
        }

        public void moveToActivePageImmediately()
        {
            // Same target as moveToActivePage but set at once, with no tween.
            _pageContainer.position = DisplayObject.V(_pageContainer.x - calcOffset(activePage), _pageContainer.y);
        }

        /// <summary>
        /// Picks the page whose on-screen x is closest to 0. The strict comparison keeps the
        /// earlier page on ties, and an empty list throws at pages[0].
        /// </summary>
        private PageRendererBase findNearestPage()
        {
            PageRendererBase nearestPack = pages[0];

            foreach (PageRendererBase pack in pages)
            {
                if (Math.Abs(calcOffset(nearestPack)) > Math.Abs(calcOffset(pack)))
                {
                    nearestPack = pack;
                }
            }

            return nearestPack;
        }

        private void moveContainer()
        {
            // Only x follows the cursor; the container's y stays fixed during a drag.
            _pageContainer.x = _clickContainerPos.X + cursorDeltaX();
        }

        public float cursorDeltaX()
        {
            // Uses the same root-scale division as moveContainerState so both positions are in the
            // same units.
            return (Stage.input.cursorPosition * 1 / Stage.root.scaleXY).X - _clickCursorPos.X;
        }

        private float calcOffset(DisplayContainer packIcon)
        {
            // The page's x in this control's space: the container offset plus the page's position
            // inside the container.
            return (_pageContainer.position + packIcon.position).X;
        }

        #endregion

        #region Properties


        public PageRendererBase activePage
        {
            get { return _activePage; }
            set
            {
                // The old page is deselected only when it differs, so assigning the same page
                // again just reselects it and raises the event again.
                if (_activePage != null && _activePage != value)
                {
                    _activePage.selected = false;
                }
                _activePage = value;
                _activePage.selected = true;
                EventUtil.dispatch(activePageChangedEvent);
            }
        }

        public int activePageIndex
        {
            // Returns -1 when there is no active page or it is not in pages.
            get { return pages.IndexOf(_activePage); }
        }

        public bool scrollEnabled
        {
            get { return _scrollEnabled; }
            set
            {
                if (_scrollEnabled != value)
                {
                    _scrollEnabled = value;
                    // Disabling removes the per-frame drag and runs the snap choice with the
                    // current cursor delta; moveFinishEvent is not raised here.
                    if (!_scrollEnabled) stopMoveContainer();
                }
            }
        }

        /// <summary>
        /// Changes the flag without calling stopMoveContainer, so no snap is triggered.
        /// </summary>
        public bool scrollEnabledWithoutMove
        {
            get { return _scrollEnabled; }
            set
            {
                _scrollEnabled = value;
            }
        }

        #endregion
    }
}

/*
 * A walkthrough button with a pop-up tip and an optional lock icon. Pressing the button plays a UI
 * sound. Releasing it dispatches clickAction through EventUtil, so callers set that field rather
 * than hooking the inner button. showTipsMessage attaches and plays the tip clip and waits, then
 * hideTipMessage fades the clip and detaches it. The isLocked setter adds or removes the lock icon
 * only when the value actually changes.
 */
using System;
using RallaTo.Display;
using RallaTo.Display.Utils;
using RallaTo.Motion;
using Lightomania.Bundles;
using Lightomania.UserInterface.Controls.Scroll;
using Lightomania.Abstracts;
using Lightomania.Location;
using Microsoft.Xna.Framework;
using RallaTo.Common.Utils;
using Lightomania.Data.Repository;

namespace Lightomania.UserInterface.Controls
{
	class TutorialMovieButton : AppControl
	{
		private readonly WalkthroughConfig _walkthroughConfig;

		private SpriteButton _tutorialButton;
		private MovieClip _tipClip;

		private bool _isLocked;
		private Sprite _lockIcon;

		public Action clickAction;

		public TutorialMovieButton(WalkthroughConfig walkthroughConfig)
		{
			_walkthroughConfig = walkthroughConfig;
			construct();
		}
		void construct()
		{
			_tutorialButton = new SpriteButton(LocBundle.loc_button_walkthrough)
			{
				parent = this,
				scaleXY = 0.5f
			};
			_tutorialButton.pressEvent += _ =>
			{
				SoundHelper.playUi(SoundRes.button_interface);
			};
			_tutorialButton.releaseEvent += _ =>
			{
				onClick();
			};

			_tipClip = new MovieClip(LocBundle.loc_movie_button_tip);
			// An empty walkthrough config leaves the whole control at half opacity, but nothing
			// here stops the button from dispatching clicks.
			alpha = _walkthroughConfig.isEmpty ? 0.5f : 1f;
		}

		/// <summary>
		/// Shows the tip beside the button, then fades it out; a forced tip (the first offer of a
		/// walkthrough) stays longer.
		/// </summary>
		public void showTipsMessage(bool forced)
		{
			// Cancels a pending wait or fade from an earlier call, so repeated calls restart the
			// timer instead of letting an old fade hide the new tip.
			TweenUtil.removeSelfTweens(_tipClip);
			_tipClip.alpha = 1f;
			_tipClip.parent = this;
			AnimationUtil.play(_tipClip);
			TweenUtil.tweenSelf(_tipClip, forced ? 6000 : 4000).onComplete(hideTipMessage);
		}

		void hideTipMessage()
		{
			_tipClip.tweenSelf(1000, DisplayObject.ALPHA, 0f).onComplete(() =>
				{
					_tipClip.detachFromContainer();
					_tipClip.visible = true;
				});
		}

		void onClick()
		{
			EventUtil.dispatch(clickAction);
		}

		void lockButton()
		{
			_lockIcon = new Sprite(LocBundle.loc_icon_lock);
			_lockIcon.position = DisplayObject.V(0, 40);
			_lockIcon.parent = this;
		}

		void unlockButton()
		{
			_lockIcon.parent = null;
		}

		public bool isLocked
		{
			get
			{
				return _isLocked;
			}
			set
			{
				if (_isLocked != value)
				{
					_isLocked = value;

					if (_isLocked)
					{
						lockButton();
					}
					else
					{
						unlockButton();
					}
				}
			}
		}
	}
}

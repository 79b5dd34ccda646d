/*
 * Builds the main menu's bottom options panel: a background strip, a toggle button and two groups
 * of icon buttons. Toggling slides this control and the separate back container together, over 350
 * ms, up to the screen bottom edge or off it. While they move, the toggle button is dragged along
 * so it stays just above the panel top. The buttons are parented here only once the panel has
 * risen, then fly in elastically from both sides, and they are detached once it has sunk. The
 * toggle state lives in _isHidden, which both the toggle button and onMenuPressed flip.
 */
namespace Lightomania.UserInterface.Controls
{
	using System;
	using System.Collections.Generic;
	using Abstracts;
	using RallaTo.Display;
	using RallaTo.Display.Utils;
	using RallaTo.Motion;
	using RallaTo.Motion.Properties;
	using RallaTo.Services.GameCenter;
	using Bundles;
	using Location;
	using Microsoft.Xna.Framework;
	using Services;
	using UserInterface.Buttons;
	using Utils;

	class MainMenuControlsPanel : AppControl
	{
		/// <summary>
		/// Height of the panel strip when shown; it also sets the bottom sprite's height and the
		/// button row's y.
		/// </summary>
		public const int VISIBLE_HEIGHT = 145;
		const int TWEEN_DURATION = 350;

		private readonly Vector2                       _screenSize;
		private readonly DisplayContainer              _backContainer;
		private readonly DisplayContainer              _showButtonContainer;
		private          LightomaniaIconButton         _showButton;
		/// <summary>
		/// Starts true, so the first toggle shows the panel.
		/// </summary>
		private          bool                          _isHidden = true;
		/// <summary>
		/// Final row position of each left and right button, filled once in constructButtons and
		/// read by showButtons.
		/// </summary>
		private          Dictionary<DisplayObject, Vector2> _buttonsEndPositions; 
		private          Vector2                       _leftButtonsStartPosition;
		private          Vector2                       _rightButtonsStartPosition;
		private          List<DisplayObject>           _leftButtons;
		private          List<DisplayObject>           _rightButtons;
		private          Vector2                       _showButtonHiddenPosition;
		/// <summary>
		/// Gap kept between the panel top and the toggle button's y while the panel moves, 30% of
		/// the button's unscaled height.
		/// </summary>
		private          float                         _showButtonOffset;
		private		     LoadingIconButton             _awardsButton;

		public MainMenuControlsPanel(Vector2 screenSize, DisplayContainer backContainer, DisplayContainer showButtonContainer)
		{
			_screenSize           = screenSize;
			_backContainer        = backContainer;
			_showButtonContainer  = showButtonContainer;
			construct();
			// Size is taken from the children's bounds as they stand right after construct.
			size                  = GeomUtil.sizeVector(getChildrenBounds());
		}

		private void construct()
		{
			constructBack();
			constructButtons();
		}

		/// <summary>
		/// Does the same toggle as pressing the options button.
		/// </summary>
		public void onMenuPressed()
		{
			onShowButton();
		}

		private void constructButtons()
		{
			_showButton = new LightomaniaIconButton(CommonBundle.button_back, CommonBundle.icon_options)      
			{
				parent      = _showButtonContainer,
				scaleXY     = LocConstants.UI_BUTTONS_SCALE,
				clickAction = onShowButton
			};
			
			// Bottom-right corner, 15 px from the right edge and 10 px from the bottom, using the
			// scaled size; this is also the lowest y the button goes back to when hiding.
			_showButtonHiddenPosition = new Vector2(
					_screenSize.X - _showButton.width * _showButton.scaleXY - 15, 
					_screenSize.Y - _showButton.height * _showButton.scaleXY - 10);
			_showButton.position = _showButtonHiddenPosition;
			_showButtonOffset = _showButton.height * 0.3f;

			DisplayObject gameCenterButton = null;

            // The awards button is created only when config asks to show it, and it stays disabled
            // unless game center is enabled.
            if (AppControl.gameConfig.gameCenterButtonShow)
            {
                _awardsButton = new LoadingIconButton(CommonBundle.button_back, CommonBundle.icon_award)
                {
                    enabled = AppControl.gameConfig.gameCenterEnabled
                };
                gameCenterButton = _awardsButton;
            }
			var twiterButton = new SpriteButton(CommonBundle.button_facebook);

			_leftButtons = new List<DisplayObject>
			{
				new ChangeLanguageButton(), 
				new LightomaniaIconButton(CommonBundle.button_back, CommonBundle.icon_sound)
				{
					clickAction = () => Navigation.showSoundSettingsDialog()
				},
				twiterButton
			};

			// Wired through UIUtil rather than clickAction; pressing it runs onFaceBook.
			UIUtil.setClickHandler(twiterButton, onFaceBook);

			// Appended last, so the awards button ends the left group, next to the right group.
			if (gameCenterButton != null)
			{
				_leftButtons.Add(gameCenterButton);
			}

			foreach (var btn in _leftButtons)
			{
				btn.scaleXY = LocConstants.UI_BUTTONS_SCALE;
				btn.validateCompositeMatrix();
			}

			_rightButtons = new List<DisplayObject>
			{
				new LightomaniaIconButton(CommonBundle.button_back, CommonBundle.icon_question)
				{
					clickAction = () => Navigation.showHelpDialog(Navigation.Transitions.QUICK)
				},
				new LightomaniaIconButton(CommonBundle.button_back, CommonBundle.icon_information)
				{
					clickAction = () => Navigation.gotoCredits(Navigation.Transitions.NONE)
				},
				new LightomaniaIconButton(CommonBundle.button_back, CommonBundle.icon_dustbin)
				{
					clickAction = () => Navigation.showConfirmationDialog(
							messages.resetGame, 
							messages.resetGameMsg, 
							onConfirmReset, 
							null, 
							Navigation.Transitions.QUICK)
				}
			};

			foreach (var btn in _rightButtons)
			{
				btn.scaleXY = LocConstants.UI_BUTTONS_SCALE;
				btn.validateCompositeMatrix();
			}

			_buttonsEndPositions = new Dictionary<DisplayObject, Vector2>();
			var buttonSize       = 100*LocConstants.UI_BUTTONS_SCALE;
			var count            = _leftButtons.Count + _rightButtons.Count;
			var verticalMargin   = 86;
			var buttonY          = VISIBLE_HEIGHT - verticalMargin;
			// Spreads the leftover width over count + 0.5 gaps, then caps the margin at 10 px;
			// e.g. width 720, buttonSize 80 and 7 buttons give (720 − 560) / 7.5 ≈ 21.3, capped to
			// 10.
			var horizontalMargin = (_screenSize.X - buttonSize*count)/(0.5f + count);
			horizontalMargin     = horizontalMargin > 10 ? 10 : horizontalMargin;
			var step             = buttonSize + horizontalMargin;
			// Starts the row so the whole group is centred: in the same example the row is 7·80 +
			// 6·10 = 620 wide, so the first x is 50, and a step of 90 puts the last button at 590.
			var buttonX          = 0.5f*(_screenSize.X - (horizontalMargin*(count - 1) + buttonSize*count));

			for (var i = 0; i < _leftButtons.Count; i++)
			{
				_buttonsEndPositions.Add(_leftButtons[i], new Vector2(buttonX, buttonY));
				buttonX += step;
			}

			// Right buttons continue from where the left ones stopped, so both groups form one
			// row.
			for (var i = 0; i < _rightButtons.Count; i++)
			{
				_buttonsEndPositions.Add(_rightButtons[i], new Vector2(buttonX, buttonY));
				buttonX += step;
			}

			// Off-screen start points 100 px past each side, at the row's y, from which
			// showButtons flies the buttons in.
			_leftButtonsStartPosition  = new Vector2(-100, buttonY);
			_rightButtonsStartPosition = new Vector2(_screenSize.X + 100, buttonY);

			// Achievement display is attached only when game center is enabled and the awards
			// button was created.
			if (AppControl.gameConfig.gameCenterEnabled && _awardsButton != null)
			{
				new GameCenterAction(_awardsButton, GameCenterApi.showAchievements);
			}
		}

		/// <summary>
		/// Sends a plain-text share intent straight to the first installed activity whose class
		/// name contains "twitter"; if none matches, it opens the service's web site through the
		/// platform instead.
		/// </summary>
		private void onShareButton()
		{
			app.analytics.logEvent("Twiter");
			var shareIntent = new Android.Content.Intent(Android.Content.Intent.ActionSend);
			shareIntent.PutExtra(Android.Content.Intent.ExtraText, messages.shareMsg);
			shareIntent.SetType("text/plain");
			shareIntent.AddFlags(Android.Content.ActivityFlags.NewTask);
			var manager  = Microsoft.Xna.Framework.Game.Activity.PackageManager;
			var activities = manager.QueryIntentActivities(shareIntent, Android.Content.PM.PackageInfoFlags.MatchDefaultOnly);

			var foundTwitter = false;
			foreach (var info in activities)
			{
			    // The match ignores case and looks at the activity class name; the loop stops at
			    // the first hit.
			    if (!info.ActivityInfo.Name.ToLower().Contains("twitter")) continue;

			    shareIntent.SetClassName(info.ActivityInfo.PackageName, info.ActivityInfo.Name);
			    foundTwitter = true;
			    break;
			}
			if (foundTwitter)
			{
				Microsoft.Xna.Framework.Game.Activity.StartActivity(shareIntent);
			}
			else
			{
				RallaTo.Platforms.AppPlatform.instance.openUrl("https://twitter.com/");
			}
		}

		/// <summary>
		/// Records the touch in achievements, then opens the capture dialog with gotoFaceBookPage
		/// as its callback.
		/// </summary>
		private void onFaceBook()
		{
			appData.achievements.touchFacebook();
			Navigation.showCaptureDialog(Navigation.gotoFaceBookPage, null, Navigation.Transitions.QUICK);
		}

		/// <summary>
		/// Runs as the confirm callback of the reset dialog; it logs the event, then resets the
		/// user's game.
		/// </summary>
		private void onConfirmReset()
		{
			app.analytics.logEvent("Reset game");
			app.userResetGame();
		}

		/// <summary>
		/// Both sprites span the screen width; the bottom one starts where the top one ends and
		/// fills the rest of VISIBLE_HEIGHT, e.g. a top at y 0 and 40 high gives a bottom at y 40,
		/// 105 high.
		/// </summary>
		private void constructBack()
		{
			var backTop  = new Sprite(CommonBundle.buttons_panel_back_top);
			var backBottom = new Sprite(CommonBundle.buttons_panel_back_bottom);

			backTop.width  = _screenSize.X;
			backTop.parent = _backContainer;

			backBottom.width  = _screenSize.X;
			backBottom.height = VISIBLE_HEIGHT - (backTop.position.Y + backTop.height);
			backBottom.y      = backTop.position.Y + backTop.height;

			backBottom.parent = _backContainer;
		}

		private void onShowButton()
		{
			if (_isHidden)
			{
				showPanel();
			}
			else
			{
				hidePanel();
			}
		}

		/// <summary>
		/// Swaps the toggle icon, then raises both this control and the back container to screen
		/// height minus VISIBLE_HEIGHT.
		/// </summary>
		private void showPanel()
		{
			_isHidden                   = false;
			_showButton.icon.resource   = CommonBundle.icon_eject;

			// Running tweens are dropped first, so a toggle mid-slide restarts from the current y
			// instead of fighting the old tween.
			TweenUtil.removeSelfTweens(this);
			TweenUtil.removeSelfTweens(_backContainer);
			TweenUtil.tweenSelf(this, TWEEN_DURATION, DisplayObject.Y, _screenSize.Y - VISIBLE_HEIGHT);
			// The callbacks hang only on the back container's tween, so updateShowButton receives
			// that container.
			TweenUtil.tweenSelf(_backContainer, TWEEN_DURATION, DisplayObject.Y, _screenSize.Y - VISIBLE_HEIGHT)
					 .onComplete(showButtons) // start showing buttons when panel is up
					 .onUpdate(updateShowButton);  // update button position 
		}

		/// <summary>
		/// Only pushes the toggle button up: once the rising panel top comes within the offset of
		/// the button, the button is kept that offset above the top; before that it stays put.
		/// </summary>
		private void updateShowButton(object obj)
		{
			var container = obj as DisplayContainer;
			if (container.y < _showButton.y + _showButtonOffset)
			{
				_showButton.y = container.y - _showButtonOffset;
			}
		}

		/// <summary>
		/// Follows the sinking panel down while the button is above its rest y, and snaps it to the
		/// rest y once the panel has gone further, so it never drops below its corner position.
		/// </summary>
		private void updateHideButton(object obj)
		{
			var container = obj as DisplayContainer;
			if (container.y > _showButton.y + _showButtonOffset && _showButton.y < _showButtonHiddenPosition.Y)
			{
				_showButton.y = container.y - _showButtonOffset;
			}
			else if (container.y - _showButtonOffset > _showButtonHiddenPosition.Y)
			{
				_showButton.y = _showButtonHiddenPosition.Y;
			}
		}

		/// <summary>
		/// Left buttons are walked from last to first, so the one nearest the centre starts first;
		/// each next one waits 100 ms more. Right buttons restart their delay at 0 and go outward.
		/// </summary>
		private void showButtons()
		{
			int delay = 0;

			for (var i = _leftButtons.Count - 1; i >= 0; i--)
			{
				var button = _leftButtons[i];
				// Parenting happens here, not at construction, so the buttons are in the panel
				// only while it is shown.
				button.parent = this;
				Vector2 endPosition;
				// Every button was added to _buttonsEndPositions in constructButtons, so the
				// lookup finds it.
				_buttonsEndPositions.TryGetValue(button, out endPosition);
				button.position = _leftButtonsStartPosition;
				TweenUtil.removeSelfTweens(button);
				TweenUtil.tweenSelf(button, delay)
				         .tween(500)
						 .easing(RallaTo.Motion.Easing.Elastic.easeOutWith(7, 10))
						 .add(DisplayObject.POSITION, endPosition);

                delay += 100;
			}

			delay = 0;
			for (var i = 0; i < _rightButtons.Count; i++)
			{
				var button = _rightButtons[i];
				button.parent = this;
				Vector2 endPosition;
				_buttonsEndPositions.TryGetValue(button, out endPosition);
				button.position = _rightButtonsStartPosition;
				TweenUtil.removeSelfTweens(button);
				TweenUtil.tweenSelf(button, delay)
				         .tween(500)
				         .easing(RallaTo.Motion.Easing.Elastic.easeOutWith(7, 10))
				         .add(DisplayObject.POSITION, endPosition);

                delay += 100;
			}
		}

		/// <summary>
		/// Runs after the lowering tween completes, removing the row so the next show starts from
		/// the off-screen points again.
		/// </summary>
		private void hideButtons()
		{
			foreach (var btn in _leftButtons)
			{
				btn.detachFromContainer();
			}

			foreach (var btn in _rightButtons)
			{
				btn.detachFromContainer();
			}
		}

		/// <summary>
		/// Mirror of showPanel: restores the options icon with zero rotation and lowers both
		/// containers to screen height, just off the bottom.
		/// </summary>
		private void hidePanel()
		{
			_isHidden                 = true;
			_showButton.icon.resource = CommonBundle.icon_options;
			_showButton.icon.rotation = 0;
			TweenUtil.removeSelfTweens(this);
			TweenUtil.removeSelfTweens(_backContainer);
			TweenUtil.tweenSelf(this, TWEEN_DURATION, DisplayObject.Y, _screenSize.Y);
			// The buttons leave only when the slide ends; updateHideButton tracks the toggle
			// button on the way down.
			TweenUtil.tweenSelf(_backContainer, TWEEN_DURATION, DisplayObject.Y, _screenSize.Y)
					 .onComplete(hideButtons) // start hiding buttons when panels go down
					 .onUpdate(updateHideButton);  // update button position
		}
	}
}

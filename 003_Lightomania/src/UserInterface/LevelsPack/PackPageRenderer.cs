/*
 * Builds one page of the pack selector: a decorated panel with the pack title, a play button and,
 * while the pack is locked, padlock graphics. An invisible button covering the page takes taps and
 * counts them as a play click only if the cursor barely moved, so swipes do not start the pack.
 * Clicking a locked pack slides a locked-pack info panel in or out. Clicking an unlocked pack
 * opens its level map, unless the page scroll has dragged too far. Coming-soon packs get an info
 * label and a Facebook panel instead of the play button.
 */
using System;
using RallaTo.Display;
using RallaTo.Engine.Particles;
using RallaTo.Motion;
using RallaTo.UserInterface.Controls;
using Lightomania.UserInterface.Controls;
using Lightomania.UserInterface.Controls.PageScroll;
using Lightomania.UserInterface.Buttons;
using Lightomania.Utils;
using RallaTo.Common.Utils;
using Lightomania.Abstracts;
using Lightomania.Bundles;
using Lightomania.Data;
using Lightomania.Location;
using Lightomania.UserInterface.LevelsPack;
using Microsoft.Xna.Framework;

namespace Lightomania.UserInterface.LevelsPack
{
	class PackPageRenderer : PageRendererBase
	{
		/// <summary>
		/// Largest horizontal page-scroll drag, in stage units, that still allows a click to open
		/// the level map. Taps on the hidden button use this plus 10.
		/// </summary>
		private const int MIN_CURSOR_DELTA_X = 20;
		private readonly PackData _packData;
		private LimitedWidthTextField _packNameLabel;
		private Sprite _lockBackElement;
		private MovieClip _lockFront;
		private LightomaniaIconButton _playButton;
		private Slice9Panel _panelBg;
		private Vector2 _panelSize;
		private LockedPackInfoPanel _lockedPackInfoPanel;
		private DisplayContainer _lockedPackInfoPanelContainer;
		/// <summary>
		/// True while the info panel is hidden or sliding out. The click handler and the selected
		/// setter read it to decide between showing and hiding.
		/// </summary>
		private bool _lockedInfoPanelIsHiding = true;
		private SpriteButton _hiddenButton;
		private PackScrollController _scrollController;
		private Vector2 _pressPosition;
		private JoinUsFaceBookPanel _joinFacebookPanel;
		
		public PackPageRenderer(PackData packData)
		{
			_packData = packData;
			construct();
		}


		public event Action showWingsTipEvent;

		private void construct()
		{
			_lockBackElement = new Sprite(PackScreenBundle.lock_el1);
			_lockFront = new MovieClip(CommonBundle.lock_front);
			_lockedPackInfoPanelContainer = new DisplayContainer();
			
			// The lock graphics, the title label and the play button are all placed relative to
			// this 382 by 188 size.
			_panelSize = V(382, 188);
			_panelBg = new DecoratedNinePiecePanel(CommonBundle.blue_panel_bg, CommonBundle.select_pack_panel_decor);
			_panelBg.size = _panelSize;
			
			_packNameLabel = new LimitedWidthTextField(AppFont.FONT_70);
			_packNameLabel.color = new Color(255, 204, 0);
			_packNameLabel.textField.shadowColor = FontColor.BLUE_SHADOW;
			_packNameLabel.textField.shadowOffset = V(0, 4);
			
			_packNameLabel.textField.hAlignment = HAlign.CENTER;
			_packNameLabel.textField.vAlignment = VAlign.MIDDLE;
			_packNameLabel.width = _panelBg.size.X - 40;
			_packNameLabel.x = _panelSize.X * 0.5f;
			_packNameLabel.y = 70;
			_packNameLabel.text = _packData.title;
			
			// Both lock pieces are anchored at the panel's bottom-right corner, tilted so they
			// overlap the edge.
			_lockBackElement.position = V(_panelBg.x + _panelBg.width - 50, _panelBg.y + _panelBg.height - 45);
			_lockBackElement.flipHorizontal = true;
			_lockBackElement.rotation = -0.92f;
			
			_lockFront.position = V(_panelBg.x + _panelBg.width - 60, _panelBg.y + _panelBg.height - 60);
			_lockFront.rotation = -0.32f;
			
			_lockedPackInfoPanelContainer.parent = this;
			_lockBackElement.parent = this;
			_panelBg.parent = this;
			_lockFront.parent = this;
			_packNameLabel.parent = this;
			
			_hiddenButton = new SpriteButton(CommonBundle.pixel);
			_hiddenButton.color = new Color(100, 0, 0);
			_hiddenButton.parent = this;
			// Uses this page's size as it stands at construction, so the tap area covers the page
			// at that time.
			_hiddenButton.size = V(size.X, size.Y);
			_hiddenButton.alpha = 0;
			_hiddenButton.pressEvent += onHiddenButtonPress;
			_hiddenButton.releaseEvent += onHiddenButtonRelease;
			_hiddenButton.leaveEvent += onHiddenButtonLeave;
			
			_playButton = new LightomaniaIconButton(this, CommonBundle.button_back, CommonBundle.icon_play);
			_playButton.scaleXY = 1.5f;
			// Centres the scaled button horizontally and puts its middle on the panel's bottom
			// edge. For a 100 by 100 button at scale 1.5: x = 0.5 * (382 - 150) = 116 and y = 188
			// - 75 = 113.
			_playButton.position = V(0.5f * (_panelSize.X - _playButton.width * _playButton.scaleXY), _panelSize.Y - _playButton.height * 0.5f * _playButton.scaleXY);
			_playButton.clickAction = onPackButtonClick;
			
			_lockedPackInfoPanel = new LockedPackInfoPanel(V(_panelBg.size.X - 40, 480), _packData);
			_lockedPackInfoPanel.wingsClickEvent += () => EventUtil.dispatch(showWingsTipEvent);
			
			_scrollController = new PackScrollController();
			_scrollController.parent = this;

			// Coming-soon packs get extra children here. Otherwise _joinFacebookPanel stays null,
			// which the selected setter checks for.
			if (_packData.comingSoon)
			{
				TextLabel comingSoonLabel = new TextLabel(this, AppFont.FONT_35);
				comingSoonLabel.shadowColor = FontColor.BLUE_SHADOW;
				comingSoonLabel.shadowOffset = V(0, 4);
				comingSoonLabel.hAlignment = HAlign.CENTER;
				comingSoonLabel.width = _panelBg.size.X;
				comingSoonLabel.position = V(0, _panelSize.Y - 60);
				comingSoonLabel.parent = this;
				comingSoonLabel.text = AppControl.messages.getMessage(_packData.infoMessageId);

				_joinFacebookPanel = new JoinUsFaceBookPanel();
				_joinFacebookPanel.parent = this;
				_joinFacebookPanel.position = V(_panelSize.X * 0.5f, 600);
			}
			
			refresh();
		}


		public void unlock()
		{
			// Plays the unlock effect only. The stars, the sound and 400 ms fades of the lock
			// pieces reveal the play button and enable the tap area, but _packData is not touched.
			// refresh() later sets every alpha back to 1.
			ParticlesEmitter emitter = ParticlesEmitter.create(CommonParticles.star_appear);
			emitter.position = _lockFront.position + _playButton.size * 0.5f;
			emitter.autoPutToPool = false;
			addChild(emitter);
			
			SoundHelper.playUi(SoundRes.particles_jump_bonus_appear);
			_lockBackElement.tweenSelf<DisplayObject, float>(400, ALPHA, 0);
			_lockFront.tweenSelf<DisplayObject, float>(400, ALPHA, 0);
			
			_playButton.visible = true;
			_playButton.alpha = 0;
			_playButton.tweenSelf<DisplayObject, float>(400, ALPHA, 1);

			_hiddenButton.visible = true;
		}
		
		private void onHiddenButtonLeave(SpriteButton obj)
		{
			_playButton.onButtonLeave();
		}
		
		private void onHiddenButtonRelease(SpriteButton obj)
		{
			// Divides by the root scale so the release point is in the same units as the press
			// point stored in onHiddenButtonPress. The click fires only if the cursor moved less
			// than 30 units between them.
			Vector2 bias = Stage.input.cursorPosition / Stage.root.scale;
			if (Vector2.Distance(_pressPosition, bias) < MIN_CURSOR_DELTA_X + 10)
			{
				onPackButtonClick();
			}
		}

		private void onHiddenButtonPress(SpriteButton obj)
		{
			_pressPosition = Stage.input.cursorPosition / Stage.root.scale;
			_playButton.onButtonPress();
		}

		private void showInfoPanel()
		{
			_playButton.visible = false;

			_lockedInfoPanelIsHiding = false;
			// Stops any running hide tween first, so its onComplete cannot detach the panel while
			// it slides in.
			_lockedPackInfoPanel.removeSelfTweens();
			// Starts the panel above the page. Subtracting the page's own y pushes it past the top
			// edge, then it slides over 900 ms to 80 units above the panel's bottom while fading
			// in.
			_lockedPackInfoPanel.position = V((_panelSize.X - _lockedPackInfoPanel.size.X) * 0.5, -_lockedPackInfoPanel.size.Y - y - 100);
			_lockedPackInfoPanel.parent = _lockedPackInfoPanelContainer;
			_lockedPackInfoPanel.alpha = 0;
			_lockedPackInfoPanel.tweenSelf(900)
			                   .add(POSITION, V(_lockedPackInfoPanel.x, _panelSize.Y - 80))
			                   .add(ALPHA, 1);
		}

		private void hideInfoPanel()
		{
			// Reverses showInfoPanel: the play button reappears, the panel goes back to its start
			// position, and it is detached when the tween ends.
			UIUtil.showSprite(_playButton, 600);
			_lockedInfoPanelIsHiding = true;
			_lockedPackInfoPanel.removeSelfTweens();
			_lockedPackInfoPanel.tweenSelf(900)
			                   .add(POSITION, V((_panelSize.X - _lockedPackInfoPanel.size.X) * 0.5, -_lockedPackInfoPanel.size.Y - y - 100))
			                   .add(ALPHA, 0)
			                   .onComplete(() => _lockedPackInfoPanel.detachFromContainer());
		}
		
		private void onPackButtonClick()
		{
			// Offers the tutorial only for pack 1, when both the config and the saved flag allow
			// it. The flag is cleared first, so the question appears at most once. The two answers
			// differ only in the first argument to playLevel.
			if (AppControl.app.gameConfig.offerPlayTutorialIfNotPlayed && AppControl.appData.showPlayTutorialMessage && packData.packNum == 1)
			{
				AppControl.appData.showPlayTutorialMessage = false;
				Navigation.showConfirmationDialog(string.Empty,
				                                  AppControl.messages.playTutorialQuestion,
				                                  () => Navigation.playLevel(0, 1, Navigation.Transitions.LOADING),
				                                  () => Navigation.playLevel(1, 1, Navigation.Transitions.LOADING),
				                                  Navigation.Transitions.QUICK);
				return;
			}
			
			if (!_packData.isUnlocked)
			{

				if (_lockedInfoPanelIsHiding)
				{
					showInfoPanel();
				} else {
					hideInfoPanel();
				}
			} else {
				// A click at the end of a horizontal drag over 20 units is treated as scrolling
				// and does nothing.
				if (Math.Abs(pageScroll.cursorDeltaX()) <= MIN_CURSOR_DELTA_X)
				{
					Navigation.gotoLevelMap(AppControl.app.data.packNum, Navigation.Transitions.QUICK);	
					
				}
			}
		}

		/// <summary>
		/// Makes every element match _packData and resets the alphas that unlock() fades, so it can
		/// be called again after any change to the pack's state.
		/// </summary>
		public void refresh()
		{
			_lockedPackInfoPanel.refresh();
			_packNameLabel.text = _packData.title;
			_playButton.visible = !_packData.comingSoon;
			_lockBackElement.visible = _packData.graphicsInSelectScreenLocked && !_packData.comingSoon;
			_lockFront.visible = _packData.graphicsInSelectScreenLocked && !_packData.comingSoon;
			// The tap area is usable only when the pack does not show its locked graphics.
			_hiddenButton.visible = !_packData.graphicsInSelectScreenLocked;
			_lockBackElement.alpha = 1f;
			_lockFront.alpha = 1f;
			_playButton.alpha = 1f;
		}

		public PackData packData
		{
			get { return _packData; }
		}

		public override bool selected
		{
			get { return pageSelected; }
			set
			{
				pageSelected = value;
			    if (_joinFacebookPanel != null)
			    {
			        _joinFacebookPanel.enabled = pageSelected;
			    }
			    // When the page stops being selected while the info panel is showing, the panel
			    // slides away, so it does not stay open on a page that has scrolled off.
			    if (!selected && _lockedPackInfoPanel.parent != null && !_lockedInfoPanelIsHiding)
				{
					hideInfoPanel();
				}
			}
		}
	}
}

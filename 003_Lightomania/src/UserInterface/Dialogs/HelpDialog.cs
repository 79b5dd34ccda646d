/*
 * Shows a paged help dialog whose pages are the frames of one help movie clip. The constructor
 * lays out a dark panel, an optional close button, next and previous buttons, the clip and a page
 * indicator, then fills in every text on every frame once. Next and previous step the clip's frame
 * with wrap-around, and each step must be followed by refreshing the indicator and calling
 * refreshClips. That call restarts the child animations on the new frame and attaches the extra
 * wings page only on the last frame.
 */
using RallaTo.Display;
using RallaTo.Display.Utils;
using RallaTo.UserInterface.Controls;
using Lightomania.Bundles;
using Lightomania.UserInterface.Buttons;
using Lightomania.UserInterface.Controls;

namespace Lightomania.UserInterface.Dialogs {
	class HelpDialog : AppDialogBase {
		public HelpDialog () {
			construct ();
		}

		private void construct () {
			// The dialog is 100 wider than the app, e.g. 900 × 550 for an 800-wide app; content is
			// laid out around x = 0.
			size = V(app.size.X + 100, 550);

			Slice9Panel bg = new Slice9Panel (CommonBundle.black_panel_bg);
			bg.size = size;
			bg.parent = this;

			// Because bg.size equals size, Y works out to 0; for a 900-wide dialog the panel spans
			// x from -450 to 450.
			bg.position = V (-bg.size.X * 0.5f, (size.Y - bg.size.Y) * 0.5f);

			LightomaniaIconButton backBtn;
			if (app.gameConfig.showDialogCloseIcons) {
				backBtn = new LightomaniaIconButton (CommonBundle.button_back, CommonBundle.icon_no);
				backBtn.parent = this;
				backBtn.clickAction = delegate {
					hide ();
				};

				backBtn.position = V (size.X * 0.5f - 150 - backBtn.width, - backBtn.height * 0.5f);
			}

			LightomaniaIconButton nextBtn = new LightomaniaIconButton (CommonBundle.button_back, CommonBundle.icon_next);
			nextBtn.parent = this;
			nextBtn.clickAction = onNext;

			nextBtn.position = V (size.X * 0.5f - 120 - nextBtn.width, size.Y - nextBtn.height * 0.5f);

			LightomaniaIconButton prevBtn = new LightomaniaIconButton (CommonBundle.button_back, CommonBundle.icon_next);
			prevBtn.parent = this;
			prevBtn.clickAction = onPrev;

			prevBtn.position = V (-this.size.X * 0.5f + 120, this.size.Y - prevBtn.height * 0.5f);
			// Reuses the next icon turned half a turn so it points the other way.
			prevBtn.icon.rotation = Microsoft.Xna.Framework.MathHelper.Pi;

			_helpClip = new Pause_menu_help ();
			_helpClip.position = V (0, this.size.Y * 0.5f);
			_helpClip.parent = this;

			parseTexts ();

			_indicatorController = new MovieClipPageIndicatorController ();
			_indicatorController.addIndicators (_helpClip);
			_indicatorController.container.scaleXY = 0.5f;

			_indicatorController.container.position = V (-_indicatorController.container.width * 0.5f, size.Y - 25);
			_indicatorController.container.parent = this;

			_indicatorController.refreshIndicators ();

			_wingsHelpPage = new WingsHelpPage ();
			_wingsHelpPage.position = V (0, 150);

			refreshClips ();
		}

		private void parseTexts () {
			// Each frame has its own children, so every frame is visited; the clip then returns to
			// the first page.
			for (int i = 0; i < _helpClip.totalFrames; i++) {
				_helpClip.currentFrame = i;
				foreach (DisplayObject child in _helpClip.children) {
					// The type match is exact, so subclasses are skipped; each label's name is its
					// message key.
					if (child.GetType () == typeof(TextLabel) || child.GetType () == typeof(TextField)) {
						TextBase txt = child as TextBase;
						txt.text = app.data.messageBundle.getMessage (txt.name);
					}
				}
			}
			_helpClip.currentFrame = 0;
		}

		private void onPrev () {
			if (_helpClip.currentFrame == 0) {
				_helpClip.currentFrame = _helpClip.totalFrames - 1;
			} else {
				AnimationUtil.gotoPrevFrame (_helpClip);
			}

			_indicatorController.refreshIndicators ();

			refreshClips ();
		}

		private void onNext () {
			if (_helpClip.currentFrame == _helpClip.totalFrames - 1) {
				_helpClip.currentFrame = 0;
			} else {
				AnimationUtil.gotoNextFrame (_helpClip);
			}

			_indicatorController.refreshIndicators ();

			refreshClips ();

		}

		private void refreshClips () {
			for (int i = 0; i < _helpClip.numChildren; i++) {
				DisplayObject child = _helpClip.getChildAt (i);
				if (child is MovieClip) {
					AnimationUtil.play (child as MovieClip);
				}
			}

			// Detached on any page but the last.
			_wingsHelpPage.parent = _helpClip.currentFrame != _helpClip.totalFrames-1 ? null : this;
		}

		private MovieClip _helpClip;
		private MovieClipPageIndicatorController _indicatorController;
		private WingsHelpPage _wingsHelpPage;
	}
}

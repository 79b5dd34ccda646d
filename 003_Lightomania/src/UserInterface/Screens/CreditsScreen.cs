/*
 * Builds the credits screen once it is added, rather than in the constructor. It lays a cave
 * background, starts the engine with a dust emitter, a shadow controller tied to a fixed light
 * entity, and a lighting controller built on that shadow controller. It then fills a vertical
 * scroll with one label per line of the localized credits text and adds a version label and a
 * privacy-policy button. Except on Windows Phone it also adds an on-screen back button; the back
 * action returns to the main menu with no transition.
 */
using Microsoft.Xna.Framework;
using RallaTo.Display;
using Lightomania.Abstracts;
using Lightomania.Bundles;
using Lightomania.Location.Elements;
using Lightomania.Location.Shadow;
using Lightomania.UserInterface.Controls;
using Lightomania.UserInterface.Controls.Scroll;
using Lightomania.UserInterface.Dialogs;
using Lightomania.UserInterface.Buttons;
using System.Collections.Generic;
using System;
using Lightomania.Data;
using RallaTo.Engine.Particles;
using RallaTo.Motion;
using RallaTo.Motion.Properties;
using RallaTo.Engine.Data;
using RallaTo.Display.Utils;
using RallaTo.Common.Data;
using RallaTo.Engine.Core;

namespace Lightomania.UserInterface.Screens
{
	internal class CreditsScreen : AppScreen
	{
		public CreditsScreen ()
		{
			music = SoundRes.MENU_MUSIC_LIST;
			bundles = AppBundles.mainMenuBundles;
		}

		protected override void onAdd ()
		{
			base.onAdd ();
			construct ();
		}

		protected override void onBackButton ()
		{
			Navigation.gotoMainMenu (false, Navigation.Transitions.NONE);
		}

		private void construct ()
		{
			createBack ();
			// The engine is initialised here because the steps below start it and add components
			// to it.
			initEngine ();

			ActorEntity light = new ActorEntity ();
			light.position = new Position (size.X * 0.5f, 512);
			ParticlesEmitter emitter = ParticlesEmitter.create (CommonParticles.main_dust);
			emitter.autoPutToPool = false;
			emitter.position = V (size.X / 2, size.Y / 2);
			addChild (emitter);
			engine.start ();
			// The provider lambda returns the same local light each time; it sits at the
			// horizontal centre, 512 down.
			GlobalShadowController globalShadowController = new GlobalShadowController (() => {
				return light;
			}, this);
			engine.addComponent (globalShadowController);
			ScreenLightingController screenLightningController = new ScreenLightingController (globalShadowController, null);
			screenLightningController.turnOn ();
			engine.addComponent (screenLightningController);

			createScrollContainer ();

			if (app.gameConfig != GameConfig.WINDOWS_PHONE) {
				LightomaniaIconButton backButton = new LightomaniaIconButton (this, CommonBundle.button_back, CommonBundle.icon_next);
				// Turning the next icon by pi makes it point backwards.
				backButton.icon.rotation = (float)Math.PI;
				// Places the button in the bottom-left corner.
				backButton.position = V (0, size.Y - backButton.height);
				backButton.clickAction = onBackButton;
			}

			TextLabel versionInfo = new TextLabel (AppFont.FONT_20);
			versionInfo.hAlignment = HAlign.RIGHT;
			// With right alignment at x = size.X, the text ends at the right edge, 5 from the top.
			versionInfo.position = V (size.X, 5);
			versionInfo.text = getVersionToShow () + " rev: " + VersionInfo.buildNumber + "-" + app.buildConfig;
			versionInfo.parent = this;

			ThreePieceButton privacyPolicyBtn = new ThreePieceButton (CommonBundle.btn_buy_blue, CommonBundle.btn_buy_blue_down);
			privacyPolicyBtn.parent = this;
			privacyPolicyBtn.clickAction = () => {
				Navigation.showCaptureDialog(Navigation.gotoPrivacyPolicy, null, Navigation.Transitions.QUICK);
			};
			TextLabel privacyText = new TextLabel (AppFont.FONT_25);
			privacyText.color = FontColor.SHOP_YELLOW;
			privacyText.hAlignment = HAlign.CENTER;
			privacyText.vAlignment = VAlign.MIDDLE;
			privacyText.parent = this;
			privacyText.text = messages.privacyPolicy;
			// Sized after the text is set, since textWidth depends on it: 15 padding each side,
			// height 40.
			privacyPolicyBtn.size = V (privacyText.textWidth + 30, 40);
			privacyPolicyBtn.position = V (this.size.X - privacyPolicyBtn.size.X, this.size.Y - privacyPolicyBtn.height - 5);
			// Centres the label on the button, raised 5.
			privacyText.position = V (privacyPolicyBtn.position.X + privacyPolicyBtn.size.X * 0.5f, privacyPolicyBtn.y + privacyPolicyBtn.size.Y * 0.5f - 5);
		}

		private void createScrollContainer ()
		{
			// Content spans -half..+half around the container, which sits at x = half, so local x
			// 0 is the screen centre; with width 1280 that is -640..640 at x 640.
			int halfTextWidth = (int)(0.5f * width);
			// Scroll content is 250 shorter than the screen; the visible area is the app size
			// minus 100 in height.
			var textSize = new Rectangle (-halfTextWidth, 0, (int)width, (int)(height - 250));
			Rectangle showRectSize = new Rectangle (0, 0, (int)AppContext.appSize.X, (int)AppContext.appSize.Y - 100);

			_scrollContainer = new VerticalScroll (5, textSize, showRectSize);
			_scrollContainer.position = V (halfTextWidth, 130);

			string creditsText = messages.creditsText.Replace ("[version]", getVersionToShow ());

			// Each line becomes one label; empty lines still add an empty label, and the length
			// check keeps last = -1 from being indexed.
			var items = creditsText.Split ('\n');
			for (var i = 0; i < items.Length; i++) {
				var text = items [i];
				Color color = new Microsoft.Xna.Framework.Color (255, 204, 0);
				AppFont font = AppFont.FONT_30;
				int last = text.Length - 1;
				// A braced line such as "{Team}" becomes a white FONT_40 heading "Team"; a lone
				// "{" fails because its only character must also be '}'.
				if (text.Length > 0 && text [0] == '{' && text [last] == '}') {
					color = FontColor.WHITE;
					font = AppFont.FONT_40;
					// Removing the last character first keeps its index valid; removing index 0
					// first would shift it.
					text = text.Remove (last, 1);
					text = text.Remove (0, 1);
				}
				var msg = new TextLabel (font) {
					text = text,
					color = color,
					hAlignment = HAlign.CENTER,
					shadowColor = FontColor.BLUE_SHADOW,
					shadowOffset = V (4, 4)
				};
				_scrollContainer.addItem (DisplayContainer.createFrom (msg));
			}
			addChild (_scrollContainer);
		}

		private string getVersionToShow ()
		{
			// Windows Phone gets a four-part version string, other configs a three-part one.
			return app.gameConfig != GameConfig.WINDOWS_PHONE ? "1.2.3" : "1.2.3.0";
		}

		private void createBack ()
		{
			 CaveBackground back = new CaveBackground (size);
			back.parent = this;
		}

		private VerticalScroll _scrollContainer;
	}
}

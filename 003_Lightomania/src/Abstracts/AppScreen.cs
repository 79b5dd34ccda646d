/*
 * Base for full-size screens. The constructor sizes the window to AppContext.appSize and routes
 * window events to private handlers, which forward to virtual hooks such as onAdd, onRemove and
 * onActivate. On adding, it sets the music volume, runs the pad or phone setup, calls onAdd,
 * applies or clears the stage fill colour, and then raises readyEvent. The first activation starts
 * the screen's music before onFirstActivate runs. Removal stops any engine made by initEngine and
 * resets the stage fill to black.
 */
using System;
using RallaTo.Common.Logging;
using RallaTo.Common.Utils;
using RallaTo.Display;
using RallaTo.Engine.Core;
using RallaTo.Engine.Resources;
using RallaTo.Motion;
using RallaTo.Platforms;
using RallaTo.UserInterface.Controls;
using Lightomania.Data;
using Lightomania.Data.Localization;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace Lightomania.Abstracts {
	internal abstract class AppScreen : WindowBase {
		private static readonly Logger _logger = Logger.create<AppScreen>();

		public ResourceBundle[] bundles = new ResourceBundle[0];
		public bool isSelfFaded;
		protected MusicResource[] music;
		protected float defaultMusicVolume = 1f;
		protected Color? fillColor;
		protected Engine engine;

		protected AppScreen(MovieClipResource resource) : base(resource) {
			initializeAppScreen();
		}

		protected AppScreen() {
			initializeAppScreen();
		}

		public bool showPlayPhoneButtons;

		public event Action<AppScreen> readyEvent;

		private void initializeAppScreen() {
			size = AppContext.appSize;
			disabledAlpha = 1f;
			addedEvent += processAdding;
			removedEvent += processRemoving;
			activatedEvent += processActivate;
			deactivatedEvent += processDeactivate;
			firstActivatedEvent += processFirstActivate;
			keyboardEvent += onKeyboard;
		}

		protected void initEngine() {
			engine = new Engine(this);
		}

		private void processActivate(WindowBase obj) {
			onActivate();
		}

		private void processFirstActivate(WindowBase obj) {
			applyMusic();
			onFirstActivate();
		}

		private void processDeactivate(WindowBase obj) {
			onDeactivate();
		}

		private void processAdding(WindowBase obj) {
			// The screen's default volume is scaled by the user's multiplier before it goes to the
			// player. The unscaled value is kept in appData.
			app.music.defaultVolume = (float)(defaultMusicVolume * appData.musicVolumeMultiplier);
			appData.defaultMusicVolume = defaultMusicVolume;
			app.music.restoreVolume(500);

			_logger.infoFormat("{0} added", GetType().Name);

			// The play-phone icon state is handed to Stage.addEvent rather than dispatched
			// directly from this handler.
			Stage.addEvent(() => {
				app.dispatchPlayPhoneIconStateChanged(showPlayPhoneButtons);
			});

			// Device-specific setup runs before onAdd, so onAdd overrides can rely on it.
			if (AppPlatform.instance.deviceType == DeviceType.IPAD) {
				initPad();
			} else {
				initPhone();
			}

			onAdd();
			// A null fillColor turns stage fill off. processRemoving turns it back on in black.
			if (fillColor != null) {
				Stage.fillColor = (Color)fillColor;
				Stage.useFillColor = true;
			} else {
				Stage.useFillColor = false;
			}

			// readyEvent is raised last, after onAdd and the fill settings are done.
			EventUtil.dispatch(readyEvent, this);
		}

		private void onKeyboard(WindowBase obj) {
			// Back or PageUp goes to onBackButton, and Help or PageDown goes to onMenuButton.
			// Because of the else-if, back wins when keys from both pairs are down.
			if (Stage.input.isKeyDown(Keys.Back) || Stage.input.isKeyDown(Keys.PageUp)) {
				onBackButton();
			} else if (Stage.input.isKeyDown(Keys.Help) || Stage.input.isKeyDown(Keys.PageDown)) {
				onMenuButton();
			}
		}

		protected virtual void initPad() {
		}

		protected virtual void initPhone() {
		}

		private void processRemoving(WindowBase obj) {
			onRemove();
			// engine stays null unless a subclass called initEngine, and an engine that is already
			// disposed is not stopped again.
			if (engine != null && !engine.isDisposed) {
				engine.stop();
			}
			Stage.fillColor = Color.Black;
			Stage.useFillColor = true;
		}

		protected virtual void applyMusic() {
			// A screen with no music fades out whatever is playing instead of keeping it.
			if (music != null) {
				app.lMusic.playWithFade(music, true, 1000, 500);
			} else {
				app.lMusic.stopWithFade(400);
			}
		}

		protected virtual void onFirstActivate() {
		}

		protected virtual void onActivate() {
		}

		protected virtual void onDeactivate() {
		}

		protected virtual void onAdd() {
		}

		protected virtual void onRemove() {
		}

		protected virtual void onBackButton() {
		}

		protected virtual void onMenuButton() {
		}

		protected static LocalizedMessages messages {
			get { return Application.instance.data.messages; }
		}

		protected static Application app {
			get { return Application.instance; }
		}

		protected static GameConfig gameConfig {
			get { return Application.instance.gameConfig; }
		}

		protected static AppData appData {
			get { return Application.instance.data; }
		}
	}
}

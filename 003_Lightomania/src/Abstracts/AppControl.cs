/*
 * Base for UI controls. Both constructors run init, which sets half alpha for the disabled state,
 * picks the pad or phone setup by device type, and stops the control's own tweens once it leaves
 * the stage. It also offers the same static shortcuts to Application state as AppContext.
 */
using RallaTo.Display;
using RallaTo.Engine.Resources;
using RallaTo.Motion;
using RallaTo.Platforms;
using RallaTo.UserInterface.Controls;
using Lightomania.Data;
using Lightomania.Data.Localization;

namespace Lightomania.Abstracts {
	public class AppControl : ControlBase {
		public AppControl(MovieClipResource resource) : base(resource) {
			init();
		}

		public AppControl() {
			init();
		}

		private void init() {
			disabledAlpha = 0.5f;
			removedFromStageEvent += onRemoveFromStage;
			// This runs from the base constructor, so initPad or initPhone overrides execute
			// before a subclass constructor body has set its own fields.
			if (AppPlatform.instance.deviceType == DeviceType.IPAD) {
				initPad();
			} else {
				initPhone();
			}
		}

		protected virtual void initPhone() {
		}

		protected virtual void initPad() {
		}

		private void onRemoveFromStage(DisplayObject obj) {
			TweenUtil.removeSelfTweens(this);
		}

		protected override void onEnabledChange() {
			alpha = enabled ? 1f : disabledAlpha;
		}

		protected static Application app {
			get { return Application.instance; }
		}

		protected static AppData appData {
			get { return Application.instance.data; }
		}

		protected static GameConfig gameConfig {
			get { return Application.instance.gameConfig; }
		}

		protected static LocalizedMessages messages {
			get { return Application.instance.data.messages; }
		}
	}
}

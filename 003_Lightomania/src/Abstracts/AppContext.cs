/*
 * Static shortcuts to the app size and to the single Application instance with its data, config
 * and messages. Application assigns appBounds during platform setup and again in
 * setupSizeAndScale, so appSize and appSizeRect follow whichever ran last.
 */
using RallaTo.Display.Utils;
using Lightomania.Data;
using Lightomania.Data.Localization;
using Microsoft.Xna.Framework;

namespace Lightomania.Abstracts {
	public class AppContext {
		public static Rectangle appBounds;

		public static Vector2 appSize {
			get { return appBounds.sizeVector(); }
		}

		public static Rectangle appSizeRect {
			get { return appBounds; }
		}

		public static Application app {
			get { return Application.instance; }
		}

		protected static GameConfig gameConfig {
			get { return Application.instance.gameConfig; }
		}

		public static AppData appData {
			get { return Application.instance.data; }
		}

		public static LocalizedMessages messages {
			get { return Application.instance.data.messages; }
		}
	}
}

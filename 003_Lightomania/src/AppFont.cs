/*
 * Named, scaled text styles built once in the static constructor. Each registers itself by name,
 * so getEntry and getName convert between a font and its name. Every scale is a base factor times
 * K.
 */
using System.Collections.Generic;
using RallaTo.Display;
using Lightomania.Bundles;
using Microsoft.Xna.Framework;

namespace Lightomania {
	internal class AppFont : DisplayFont {
		private static readonly Dictionary<string, AppFont> _entries;
		public static readonly System.Func<string, AppFont> getEntry;
		public static readonly System.Func<AppFont, string> getName;

		private const float K = 0.66f;
		private const float FONT_SIZE_20 = 0.4f * K;
		private const float FONT_SIZE_25 = 0.5f * K;
		private const float FONT_SIZE_30 = 0.6f * K;
		private const float FONT_SIZE_35 = 0.7f * K;
		private const float FONT_SIZE_40 = 0.8f * K;
		private const float FONT_SIZE_50 = 1.0f * K;
		private const float FONT_SIZE_45 = 0.9f * K;
		private const float FONT_SIZE_70 = 1.4f * K;
		private const float FONT_SIZE_75 = 1.5f * K;

		public static Vector2 blueShadowOffset;
		
		public static readonly AppFont FONT_20;
		public static readonly AppFont FONT_25;

		public static readonly AppFont FONT_30;
		public static readonly AppFont LOC_FONT_30;

		public static readonly AppFont FONT_35;

		public static readonly AppFont FONT_40;
		public static readonly AppFont LOC_FONT_40;

		public static readonly AppFont FONT_45;
		
		public static readonly AppFont FONT_50;

		public static readonly AppFont FONT_70;
		public static readonly AppFont FONT_75;

		public string name;

		/// <summary>
		/// Registering by name means a duplicate name replaces the earlier entry in the lookup.
		/// </summary>
		public AppFont(string name) {
			_entries[this.name = name] = this;
		}

		public static ICollection<AppFont> entries {
			get { return _entries.Values; }
		}
		static AppFont() {
			// The dictionary must exist before the first AppFont is built, since each constructor
			// writes into it.
			_entries = new Dictionary<string, AppFont>();
			getEntry = findEntry;
			getName = entryName;
			blueShadowOffset = new Vector2(0f, 2f);
			var ap = new AppFont("FONT_20");
			ap.resource = CommonBundle.font1;
			// Example: FONT_20 gets 0.4 × 0.66 = 0.264.
			ap.scale = 0.4f * K;
			FONT_20 = ap;
			ap = new AppFont("FONT_25");
			ap.resource = CommonBundle.font1;
			ap.scale = 0.5f * K;
			FONT_25 = ap;
			ap = new AppFont("FONT_30");
			ap.resource = CommonBundle.font1;
			ap.scale = 0.6f * K;
			FONT_30 = ap;
			// The LOC_ fonts use the location bundle's font at the same scales as FONT_30 and
			// FONT_40.
			ap = new AppFont("LOC_FONT_30");
			ap.resource = LocBundle.loc_font1;
			ap.scale = 0.6f * K;
			LOC_FONT_30 = ap;
			ap = new AppFont("FONT_35");
			ap.resource = CommonBundle.font1;
			ap.scale = 0.7f * K;
			FONT_35 = ap;
			ap = new AppFont("FONT_40");
			ap.resource = CommonBundle.font1;
			ap.scale = 0.8f * K;
			FONT_40 = ap;
			ap = new AppFont("LOC_FONT_40");
			ap.resource = LocBundle.loc_font1;
			ap.scale = 0.8f * K;
			LOC_FONT_40 = ap;
			ap = new AppFont("FONT_45");
			ap.resource = CommonBundle.font1;
			ap.scale = 0.9f * K;
			FONT_45 = ap;
			ap = new AppFont("FONT_50");
			ap.resource = CommonBundle.font1;
			ap.scale = 1.0f * K;
			FONT_50 = ap;
			ap = new AppFont("FONT_70");
			ap.resource = CommonBundle.font1;
			ap.scale = 1.4f * K;
			FONT_70 = ap;
			ap = new AppFont("FONT_75");
			ap.resource = CommonBundle.font1;
			ap.scale = 1.5f * K;
			FONT_75 = ap;
		}

		/// <summary>
		/// An unknown name throws KeyNotFoundException.
		/// </summary>
		static AppFont findEntry(string name) {
			return _entries[name];
		}

		static string entryName(AppFont entry) {
			return entry.name;
		}
	}
}

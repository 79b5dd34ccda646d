/*
 * Static registry of in-level tips, each tied to a pack and level number with a screen position
 * and either an animation resource or a resource type. The static constructor creates every tip,
 * and the private constructor stores each one in entries under its name. getData selects the tips
 * for one pack and level. showCount is per-tip persistent state: setting it requests a save, and
 * getSnapshot, applySnapshot and resetPersistentData read or write it across all tips.
 */
using RallaTo.Engine.Resources;
using Lightomania.Abstracts;
using Microsoft.Xna.Framework;
using System.Collections.Generic;
using System;
using System.Linq;
using Lightomania.Bundles;

namespace Lightomania.Location.Tips
{
	class LocationTips : AppContext
	{
		public const int MAX_SHOW_COUNT = 1;

		/// <summary>
		/// Keyed by tip name. Static field initializers run before the static constructor body, so
		/// this dictionary already exists when the tips register.
		/// </summary>
		private static readonly Dictionary<string, LocationTips> entries = new Dictionary<string, LocationTips>();
		/// <summary>
		/// Throws KeyNotFoundException for a name that was never registered.
		/// </summary>
		public static readonly Func<string, LocationTips> getEntry = (name) => entries[name];
		public static readonly Func<LocationTips, string> getName = (entry) => entry.name;
		public static readonly LocationTips TIP1;
		public static readonly LocationTips TIP2;
		public static readonly LocationTips TIP4;
		public static readonly LocationTips TIP5;
		public static readonly LocationTips TIP6;
		public static readonly LocationTips TIP7;
		public static readonly LocationTips TIP8;
		public static readonly LocationTips TIP9;
		public static readonly LocationTips TIP10;
		public static readonly LocationTips TIP11;
		public static readonly LocationTips TIP12;
		public static readonly LocationTips TIP14;
		public static readonly LocationTips TIP15;

		public string name;
		public MovieClipResource resource;
		public Type resourceType;
		public int level;
		public int pack;
		public Vector2 position;
		public string prevTip;

		private int _showCount;		

		static LocationTips()
		{
			TIP1 = new LocationTips("1") {
				resource = CommonBundle.loc_tip_1,
				pack = 0,
				level = 1,
				position = new Vector2(139, 113)
			};

			TIP2 = new LocationTips("2") {
				resource = CommonBundle.loc_tip_2,
				pack = 0,
				level = 2,
				position = new Vector2(339, 91)
			};

			TIP4 = new LocationTips("4") {
				resource = CommonBundle.loc_tip_4,
				pack = 0,
				level = 4,
				position = new Vector2(229, 503)
			};

			TIP5 = new LocationTips("5") {
				resource = CommonBundle.loc_tip_5,
				pack = 0,
				level = 6,
				position = new Vector2(400, 546)
			};

			TIP6 = new LocationTips("6") {
				resource = CommonBundle.loc_tip_6,
				pack = 1,
				level = 7,
				position = new Vector2(427, 306)
			};

			TIP7 = new LocationTips("7") {
				resource = CommonBundle.loc_tip_7,
				pack = 2,
				level = 1,
				position = new Vector2(172, 117)
			};

			TIP8 = new LocationTips("8") {
				resource = CommonBundle.loc_tip_8,
				pack = 3,
				level = 1,
				position = new Vector2(350, 500)
			};

			TIP9 = new LocationTips("9") {
				resource = CommonBundle.loc_tip_9,
				pack = 3,
				level = 2,
				position = new Vector2(450, 350)
			};

			TIP10 = new LocationTips("10") {
				resource = CommonBundle.loc_tip_10,
				pack = 3,
				level = 6,
				position = new Vector2(330, 500)
			};

			TIP11 = new LocationTips("11") {
				resource = CommonBundle.loc_tip_11,
				pack = 4,
				level = 1,
				position = new Vector2(85, 160)
			};

			TIP12 = new LocationTips("12") {
				resource = CommonBundle.loc_tip_12,
				pack = 4,
				level = 3,
				position = new Vector2(120, 140)
			};



			// These two tips set resourceType instead of resource. Type.GetType returns null when
			// the named type can't be found, and resource stays null for both.
			TIP14 = new LocationTips("14") {
				resourceType = Type.GetType("Lightomania.Bundles.Loc_tip_14"),
				pack = 4,
				level = 5,
				position = new Vector2(138, 168)
			};

			TIP15 = new LocationTips("15") {
				resourceType = Type.GetType("Lightomania.Bundles.Loc_tip_15"),
				pack = 4,
				level = 4,
				position = new Vector2(180, 632)
			};
		}

		private LocationTips(string name)
		{
			// Sets the name and registers the tip in one step; a repeated name would replace the
			// earlier entry.
			entries[this.name = name] = this;
		}

		/// <summary>
		/// Gets persistent data of all tips
		/// </summary>
		public static Dictionary<LocationTips, int> getSnapshot()
		{
			return entries.ToDictionary(tip => tip.Value, tip => tip.Value.showCount);
		}

		/// <summary>
		/// Applies persistent data of all tips
		/// </summary>
		public static void applySnapshot(Dictionary<LocationTips, int> snapshot)
		{
			// Assigns through the showCount setter, so each pair calls app.saveLater.
			foreach(var pair in snapshot) {
				pair.Key.showCount = pair.Value;
			}
		}

		public static void resetPersistentData()
		{
			foreach (KeyValuePair<string, LocationTips> pair in entries) {
				pair.Value.showCount = 0;
			}
		}

		/// <summary>
		/// Both numbers must match exactly. For example, getData(1, 3) returns only TIP8 and
		/// getData(3, 0) returns an empty list. Order follows dictionary enumeration.
		/// </summary>
		public static List<LocationTips> getData(int levelNum, int packNum)
		{
			List<LocationTips> res = new List<LocationTips>();
			
			foreach (KeyValuePair<string, LocationTips> entry in entries) {
				if (entry.Value.level == levelNum && entry.Value.pack == packNum ) {
					res.Add(entry.Value);
				}
			}
			return res;
		}

		public int showCount
		{
			get { return _showCount; }
			// Every assignment calls app.saveLater, even when the value is unchanged.
			set
			{
				_showCount = value;
				app.saveLater();
			}
		}
	}
}

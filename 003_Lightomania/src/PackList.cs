using System.Collections.Generic;
using Lightomania.Abstracts;
using Lightomania.Bundles;
using Lightomania.Data;

namespace Lightomania {
	/// <summary>
	/// The packs of the game: pack 0 is the tutorial, packs 1-3 are the main packs (24 levels each,
	/// as the pack achievements count), and pack 4 is announced as coming soon. A pack with wingsCost 0
	/// is open from the start; the others are unlocked by the callers once the total wings reach the
	/// cost, one pack at a time.
	/// </summary>
	public static class PackList {
		public const int LEVELS_IN_PACK = 24;

		public static readonly List<PackData> packList = new List<PackData> {
			new PackData {
				packNum = 0, levelsCount = 12, wingsCost = 0, titleMessageId = "pack0Name",
				screen = PackScreenBundle.screen_pack0, paperIcon = PackIconsBundle.paper_icon_pack0
			},
			new PackData {
				packNum = 1, levelsCount = LEVELS_IN_PACK, wingsCost = 0, titleMessageId = "pack1Name",
				screen = PackScreenBundle.screen_pack1, paperIcon = PackIconsBundle.paper_icon_pack1
			},
			new PackData {
				packNum = 2, levelsCount = LEVELS_IN_PACK, wingsCost = 15, titleMessageId = "pack2Name",
				screen = PackScreenBundle.screen_pack2, paperIcon = PackIconsBundle.paper_icon_pack2
			},
			new PackData {
				packNum = 3, levelsCount = LEVELS_IN_PACK, wingsCost = 35, titleMessageId = "pack3Name",
				screen = PackScreenBundle.screen_pack3, paperIcon = PackIconsBundle.paper_icon_pack3
			},
			new PackData {
				packNum = 4, levelsCount = LEVELS_IN_PACK, wingsCost = 60, titleMessageId = "comingSoon", comingSoon = true,
				infoMessageId = "comingSoonInfo",
				screen = PackScreenBundle.screen_pack4, paperIcon = PackIconsBundle.paper_icon_pack4
			}
		};

		/// <summary>
		/// Null for a number outside the list.
		/// </summary>
		public static PackData getPackByNum(int packNum) {
			return packNum >= 0 && packNum < packList.Count ? packList[packNum] : null;
		}

		public static LevelData getLevelDataByNum(int packNum, int levelNum) {
			return getPackByNum(packNum).getLevelData(levelNum);
		}

		public static int? getFirstAvailablePackNum() {
			foreach (var pack in packList) {
				if (pack.available) return pack.packNum;
			}
			return null;
		}

		/// <summary>
		/// The pack whose files hold a level's layout, walkthrough and tips. Every pack keeps its own.
		/// </summary>
		public static int patchVersionPackNum(int packNum, int levelNum) {
			return packNum;
		}

		/// <summary>
		/// The default pack state for the running config, applied before the save loads and again when
		/// the game is reset: packs before the config's first level are not offered (the tutorial pack
		/// exists only where the game starts in it), free packs are open with their first level, and
		/// the rest wait for wings.
		/// </summary>
		public static void setPlatformPackSetting() {
			var firstPack = (int)AppContext.app.gameConfig.firstLevel.X;
			foreach (var pack in packList) {
				pack.available = pack.packNum >= firstPack;
				pack.isUnlocked = pack.wingsCost == 0 && !pack.comingSoon;
				pack.graphicsInSelectScreenLocked = !pack.isUnlocked;
				pack.showUnlockMessage = false;
				pack.movieWatchCount = 0;
				if (pack.isUnlocked) {
					unlockLevelsInPack(pack, 1);
				}
			}
		}

		/// <summary>
		/// Runs once the save is loaded and the language chosen: gives the packs their titles, and
		/// renews them when the player changes the language.
		/// </summary>
		public static void initialize() {
			updateTitles();
			AppContext.appData.languageChangeEvent -= updateTitles;
			AppContext.appData.languageChangeEvent += updateTitles;
		}

		private static void updateTitles() {
			foreach (var pack in packList) {
				pack.title = AppContext.messages.getMessage(pack.titleMessageId);
			}
		}

		/// <summary>
		/// Unlocks levels 1..count of the pack (fewer if the pack is shorter).
		/// </summary>
		public static void unlockLevelsInPack(PackData pack, int count) {
			for (var i = 0; i < count && i < pack.levelsData.Count; i++) {
				pack.levelsData[i].locked = false;
			}
		}

		public static int totalCompletedLevels(PackData pack) {
			var val = 0;
			foreach (var level in pack.levelsData) {
				if (level.completed) val++;
			}
			return val;
		}

		/// <summary>
		/// Each level keeps the most flashes ever collected in it.
		/// </summary>
		public static int totalFlashes(PackData pack) {
			var val = 0;
			foreach (var level in pack.levelsData) {
				val += level.flashesCollected;
			}
			return val;
		}

		/// <summary>
		/// One wing per level where the super bonus was collected.
		/// </summary>
		public static int totalWings(PackData pack) {
			var val = 0;
			foreach (var level in pack.levelsData) {
				if (level.superBonusCollected) val++;
			}
			return val;
		}

		public static int totalTime(PackData pack) {
			var val = 0;
			foreach (var level in pack.levelsData) {
				if (level.completed) val += level.time;
			}
			return val;
		}

		/// <summary>
		/// Points of the completed levels: time points, a bonus per flash and one per wing.
		/// </summary>
		public static int totalScore(PackData pack) {
			var val = 0;
			foreach (var level in pack.levelsData) {
				if (!level.completed) continue;
				if (level.time > 0) val += AppData.getTimePoints(level.time);
				val += level.flashesCollected * AppData.BONUS_FOR_FLASH;
				if (level.superBonusCollected) val += AppData.BONUS_FOR_WING;
			}
			return val;
		}
	}
}

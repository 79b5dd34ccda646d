using System.Collections.Generic;
using System.Linq;
using Lightomania.Abstracts;
using Lightomania.Location.Tips;

namespace Lightomania.Data
{
	/// <summary>
	/// The signed "secure" half of the save, holding what AppDataTO does not: level progress and
	/// pack state per pack (indexed by pack number), wings bought, the purchase flags and how often
	/// each tip was shown. Like AppDataTO, the constructor captures the current state and apply
	/// writes it back. Arrays, not lists, so that reading JSON replaces what the constructor captured.
	/// </summary>
	public class SecureDataTO
	{
		public LevelData[][] levels;
		public bool[] packsUnlocked;
		public bool[] packsGraphicsLocked;
		public int[] packsMovieWatchCount;
		public int userWings;
		public bool haveAllMovies;
		public bool allLevelsBought;
		public Dictionary<string, int> tips;

		public SecureDataTO()
		{
			var data = AppContext.appData;
			var packs = PackList.packList;
			levels = packs.Select(pack => pack.levelsData.ToArray()).ToArray();
			packsUnlocked = packs.Select(pack => pack.isUnlocked).ToArray();
			packsGraphicsLocked = packs.Select(pack => pack.graphicsInSelectScreenLocked).ToArray();
			packsMovieWatchCount = packs.Select(pack => pack.movieWatchCount).ToArray();
			userWings = data.userWings;
			haveAllMovies = data.haveAllMovies;
			allLevelsBought = data.allLevelsBought;
			tips = LocationTips.getSnapshot().ToDictionary(pair => LocationTips.getName(pair.Key), pair => pair.Value);
		}

		/// <summary>
		/// Only progress is copied into a level: whether its walkthrough is free stays as PackList set it.
		/// </summary>
		public void apply()
		{
			var data = AppContext.appData;
			var packs = PackList.packList;
			for (var p = 0; p < packs.Count; p++)
			{
				var pack = packs[p];
				pack.isUnlocked = packsUnlocked[p];
				pack.graphicsInSelectScreenLocked = packsGraphicsLocked[p];
				pack.movieWatchCount = packsMovieWatchCount[p];
				foreach (var saved in levels[p])
				{
					var level = pack.getLevelData(saved.levelNum);
					level.flashesCollected = saved.flashesCollected;
					level.time = saved.time;
					level.totalJumps = saved.totalJumps;
					level.maxJumps = saved.maxJumps;
					level.locked = saved.locked;
					level.superBonusCollected = saved.superBonusCollected;
					level.completed = saved.completed;
					level.superBonusWasCollectedFirstTime = saved.superBonusWasCollectedFirstTime;
					level.movieWatchCount = saved.movieWatchCount;
				}
			}
			data.userWings = userWings;
			data.haveAllMovies = haveAllMovies;
			// Only a true value is applied: the setter unlocks levels every time it is set to true.
			if (allLevelsBought) data.allLevelsBought = true;
			LocationTips.applySnapshot(tips.ToDictionary(pair => LocationTips.getEntry(pair.Key), pair => pair.Value));
		}
	}
}

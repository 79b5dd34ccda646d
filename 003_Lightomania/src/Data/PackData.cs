using System;
using System.Collections.Generic;
using RallaTo.Display;
using RallaTo.Engine.Resources;

namespace Lightomania.Data {
	/// <summary>
	/// One pack of levels: what PackList declares (number, size, cost, art, messages) and the
	/// player's state of it (unlocked, lock graphics, walkthroughs watched). Level progress is in
	/// levelsData, built by AppData.resetPersistentData.
	/// </summary>
	public class PackData {
		public int packNum;
		public int levelsCount;
		public List<LevelData> levelsData = new List<LevelData>();
		/// <summary>
		/// Total wings needed to unlock the pack; 0 means it is open from the start.
		/// </summary>
		public int wingsCost;
		public bool comingSoon;
		public bool available = true;
		public string title;
		public string titleMessageId;
		public string infoMessageId;
		public SpriteResource screen;
		public SpriteResource paperIcon;
		public Func<DisplayObject> createParticlesMethod;

		public bool isUnlocked;
		public bool graphicsInSelectScreenLocked = true;
		public bool showUnlockMessage;
		public int movieWatchCount;

		/// <summary>
		/// levelNum counts from 1; a number outside the pack throws.
		/// </summary>
		public LevelData getLevelData(int levelNum) {
			return levelsData[levelNum - 1];
		}
	}
}

using System;
using RallaTo.Services.GameCenter;

namespace Lightomania.Data.Achievements {
	/// <summary>
	/// One achievement's progress: a count toward targetValue, posted to the game center as a
	/// percentage. The id "-1" marks an achievement the service does not know, which is never posted.
	/// </summary>
	public class AchievementData {
		private const string NO_ID = "-1";

		public readonly string id;
		public readonly int targetValue;
		private int _currentValue;

		public AchievementData(string id, int currentValue, int targetValue) {
			this.id = id;
			_currentValue = currentValue;
			this.targetValue = targetValue;
		}

		/// <summary>
		/// Takes a value that came from the service, so it is not posted back.
		/// </summary>
		public void initCurrentValue(int value) {
			_currentValue = value;
		}

		/// <summary>
		/// A change is posted to the game center.
		/// </summary>
		public int currentValue {
			get { return _currentValue; }
			set {
				if (_currentValue == value) return;
				_currentValue = value;
				postCurrentState();
			}
		}

		public void postCurrentState() {
			if (id == NO_ID) return;
			GameCenterApi.saveAchievement(id, percentCompleted);
		}

		/// <summary>
		/// Counts past the target still report 100.
		/// </summary>
		private int percentCompleted {
			get { return targetValue <= 0 ? 100 : Math.Min(100, currentValue * 100 / targetValue); }
		}
	}
}

// Stands in for the platforms' game centers, a sign-in service that is not rebuilt: one local player who always signs
// in, whose achievement percentages and scores are kept in a record in the documents folder; what the game center's
// screens would show is written to the log. It implements RallaTo's IGameCenterApi, so the game's project builds it.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using RallaTo.Common.Logging;
using RallaTo.Display;
using RallaTo.Platforms;
using RallaTo.Services.GameCenter;

namespace Stubs.GameCenter
{
	public class LocalGameCenter : IGameCenterApi
	{
		private static readonly Logger _logger = Logger.create<LocalGameCenter>();
		private static readonly string _recordPath = FileUtil.getDocPath("GameCenter.xml");

		private readonly Dictionary<string, double> _achievements = new Dictionary<string, double>();
		private readonly Dictionary<string, int> _scores = new Dictionary<string, int>();

		public LocalGameCenter()
		{
			if (!File.Exists(_recordPath))
				return;
			var record = FileUtil.readXml(_recordPath).Root;
			foreach (var item in record.Elements("achievement"))
				_achievements[(string)item.Attribute("id")] = (double)item.Attribute("percent");
			foreach (var item in record.Elements("score"))
				_scores[(string)item.Attribute("id")] = (int)item.Attribute("value");
		}

		/// <summary>
		/// The player is signed in at the next tick, as a sign-in answers after the call.
		/// </summary>
		public void connect()
		{
			_logger.info("local player signed in");
			Stage.addEvent(() => GameCenterApi.isConnected = true);
		}

		public void saveScore(string leaderboardId, int score)
		{
			_logger.infoFormat("score {0}: {1}", leaderboardId, score);
			_scores[leaderboardId] = score;
			save();
		}

		public void awardAchievement(string achievementId, int percentCompleted)
		{
			_logger.infoFormat("achievement {0}: {1}%", achievementId, percentCompleted);
			_achievements[achievementId] = percentCompleted;
			save();
		}

		public void showLeaderBoard()
		{
			_logger.infoFormat("leaderboards: {0}", string.Join(", ", _scores.Select(it => it.Key + " " + it.Value)));
		}

		public void showAchievementsLeaderBoard()
		{
			_logger.infoFormat("achievements: {0}", string.Join(", ", _achievements.Select(it => it.Key + " " + it.Value + "%")));
		}

		public bool isDisabled
		{
			get { return false; }
		}

		public void showDisabledAlert()
		{
			_logger.info("the game center is disabled");
		}

		public void loadAchievements(System.Action<Dictionary<string, double>> onComplete)
		{
			_logger.infoFormat("loaded {0} achievements", _achievements.Count);
			onComplete(new Dictionary<string, double>(_achievements));
		}

		private void save()
		{
			FileUtil.writeXml(_recordPath, new XDocument(new XElement("gameCenter",
				_achievements.Select(it => new XElement("achievement", new XAttribute("id", it.Key), new XAttribute("percent", it.Value))),
				_scores.Select(it => new XElement("score", new XAttribute("id", it.Key), new XAttribute("value", it.Value))))));
		}
	}
}

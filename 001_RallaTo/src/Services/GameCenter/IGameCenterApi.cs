/*
 * A game service contract: it connects, saves leaderboard scores, awards achievements by percent
 * completed, shows the boards, reports a disabled state with its alert, and loads achievements as
 * an id-to-double dictionary through a callback.
 */
using System;
using System.Collections.Generic;

namespace RallaTo.Services.GameCenter
{
    public interface IGameCenterApi
    {
        void connect();

        void saveScore(string leaderboardId, int score);

        void awardAchievement(string achievementId, int percentCompleted);

        void showLeaderBoard();

        void showAchievementsLeaderBoard();

        bool isDisabled { get; }

        void showDisabledAlert();

        void loadAchievements(Action<Dictionary<string, double>> onComplete);
    }
}

/*
 * Wires a loading icon button to a Game Center action that may need a connection first. A click
 * opens a capture dialog given showAchievements as its callback; when already connected the action
 * runs at once, when Game Center is disabled an alert is shown, and otherwise the button shows
 * loading, is disabled and waits for the connect event. onConnect restores the button,
 * unsubscribes and runs the delayed action, and both paths log a tap bucket. Removing the button
 * from the stage drops the connect subscription, so a later connection no longer runs the action.
 */
using RallaTo.Display;
using RallaTo.Services.GameCenter;

using Lightomania.Analytics;
using Lightomania.UserInterface.Buttons;

using System;

namespace Lightomania.Services
{
    public class GameCenterAction : Abstracts.AppContext
    {
        private readonly LoadingIconButton _button;

        private readonly Action _gameCenterAction;

        public GameCenterAction(LoadingIconButton button, Action gameCenterAction)
        {
            _button = button;
            _gameCenterAction = gameCenterAction;

            _button.clickAction += onButtonClick;
            _button.removedFromStageEvent += onButtonRemoved;
        }

        private void onButtonRemoved(DisplayObject obj)
        {
            removeConnectListeners();
        }

        // ------------------------------------
        //  connect handlers

        private void onConnect()
        {
            _button.stopLoading();
            _button.enabled = true;

            // Unsubscribes before running the action, so a further connect event does not run it a
            // second time.
            removeConnectListeners();

            // perform delayed action
            _gameCenterAction();

            logEvent();
        }

        // ------------------------------------
        //  button

        protected void onButtonClick()
        {
            Navigation.showCaptureDialog(showAchievements, null, Navigation.Transitions.QUICK);
        }

        // ------------------------------------
        //  show achievements

        protected void showAchievements()
        {
            // check connection
            if (GameCenterApi.isConnected)
            {
                // show achievements right now
                _gameCenterAction();

                logEvent();
            }
            else if (GameCenterApi.isDisabled)
            {
                // show alert message
                GameCenterApi.showDisabledAlert();
            }
            else
            {
                // if connection not established, 
                // perform achievement action on connect
                _button.startLoading();
                _button.enabled = false;
                GameCenterApi.connect();

                addConnectListeners();
            }
        }

        // event log

        private void logEvent()
        {
            // Post-increment: the stored count rises by one, but the bucket uses the value before
            // this tap, e.g. a stored 4 logs "times (3-5)" and becomes 5; values 0 to 2 all log
            // "times < 1".
            Int32 taps = appData.tapsOnGameCenter++;
            String param;

            if (taps <= 2)
            {
                param = "times < 1";
            }
            else if (taps > 2 && taps <= 5)
            {
                param = "times (3-5)";
            }
            else if (taps > 5 && taps <= 10)
            {
                param = "times (6-10)";
            }
            else
            {
                param = "times >10";
            }
            app.analytics.logEvent(AnalyticsService.GAME_CENTER, param);

        }

        // connect listeners

        private void addConnectListeners()
        {
            GameCenterApi.connectEvent += onConnect;
        }
        private void removeConnectListeners()
        {
            GameCenterApi.connectEvent -= onConnect;
        }
    }
}

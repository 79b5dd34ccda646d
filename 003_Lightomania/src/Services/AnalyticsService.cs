/*
 * Routes game analytics to up to three services, each switched on by a flag copied from the game
 * config in initialize: Flurry receives almost every event, AppsFlyer receives purchases, and
 * Google Analytics only gets one start-up event when its tracker is set up. initialize must run
 * before any logging call, because until then every flag holds its default false and all calls are
 * silently dropped. AppsFlyer and Flurry sessions are started only in production builds. A
 * one-shot handler on app start-up sends a summary of the first session.
 */
using System;
using System.Collections.Generic;

using RallaTo.Common.Logging;
using RallaTo.Common.Utils;
using RallaTo.Display;
using RallaTo.FlurryIntegration;
using RallaTo.Platforms;
using RallaTo.Platforms.Android;
using RallaTo.Projects.Debug;

using Lightomania.Analytics;
using Lightomania.Data;
using Lightomania.UserInterface.Buttons;
using Lightomania.UserInterface.Screens;

using Microsoft.Xna.Framework;

using Xamarin.GoogleAnalytics;
using Xamarin.GoogleAnalytics.Tracking;


namespace Lightomania.Services
{
    public class AnalyticsService : Abstracts.AppContext
    {

        /// <summary>
        /// Filled from the game config in initialize and passed to AppsFlyerApi.initialize; it is
        /// null until then.
        /// </summary>
        private static string APPS_FLYER_KEY;

        //----------------------------------
        //  Flurry
        //----------------------------------
        private static string PROD_FLURY_KEY;

        private static string DEV_FLURY_KEY;

        // ---------------------------------
        //  IAP

        public const string IAP_CONFIRMED = "IAP_confirmed";
        public const string IAP_INITIATED = "IAP_initiated";
        public const string IAP_RESTORED = "IAP_restored";
        public const string IAP_FAILED = "IAP_failed";
        public const string IAP_TRY_TO_RESTORE = "IAP_try_to_restore";

        // --------------------------------
        //  Game Events

        public const string SKIP_LEVEL = "Skip Level";


        //--------------------------------
        //  Navigation events

        public const string RESET_GAME = "Reset game";

        public const string CREDITS_SCREEN = "Screen-CreditsScreen";

        public const string MOVIE_SHOP_SCREEN = "Screen-MovieShopScreen";

        public const string LEVEL_SELECT_SCREEN = "Screen-LevelSelectScreen";

        public const string PACK_SELECT_SCREEN = "Screen-PackSelectScreen";

        public const string MAIN_MENU = "Screen-MainMenu";

        public const string LEVEL_COMPLETE_SCREEN = "Screen-LevelCompleteScreen";

        public const string PACK_COMPLETE_SCREEN = "Screen-PackCompleteScreen";

        public const string INTRO_SCREEN = "Screen-IntroScreen";

        // --------------------------------
        //  UI events

        public const string GOTO_FULL_VERSION = "Goto full version";

        public const string GOTO_FACEBOOK_PAGE = "Goto Facebook page";

        public const string GOTO_PRIVACY_POLICY = "Goto privacy policy";

        public const string DIALOG_HELP = "Dialog-Help";


        //--------------------------------
        //  Buttons events

        public const string GAME_CENTER = "GameCenter";

        public const string TWITER = "Twiter";

        public const string PARENTS_GATE = "Parents_gate";

        public const string JOIN_FACEBOOK = "Join Facebook";

        public const string RATE_APP = "Rate-App";

        public const string APP_START = "App Start";

        public const string PACK_UNLOCKED_DIALOG = "Pack unlocked dialog";

        public const string ALL_PACKS_COMPLETED = "All packs complete screen";
        

        // ---------------------------------
        //  System

        private static Logger _logger;

        /// <summary>
        /// Static so that the static logTimedEvent can read the Flurry flag; all three stay false
        /// until initialize copies them from the config.
        /// </summary>
        private static Boolean _appsFlyerEnabled;

        private static Boolean _flurryEnabled;

        private static Boolean _googleEnabled;



        //--------------------------------------------------------------------------
        //
        //  Google Analytics
        //
        //--------------------------------------------------------------------------

        private Tracker _googleTracker;


        //--------------------------------------------------------------------------
        //
        //  Constructor
        //
        //--------------------------------------------------------------------------

        public AnalyticsService()
        {
        }

        //--------------------------------------------------------------------------
        //
        //  Initialization
        //
        //--------------------------------------------------------------------------

        public void initialize()
        {
            _logger = Logger.create<AnalyticsService>();
            _appsFlyerEnabled = gameConfig.appsFlyerEnabled;
            _flurryEnabled = gameConfig.flurryEnabled;
            _googleEnabled = gameConfig.googleAnalyticsEnabled;

            APPS_FLYER_KEY = gameConfig.appsFlyerAppKey;
            PROD_FLURY_KEY = gameConfig.flurryProdKey;

            // AppsFlyer is started with the app key and the store id from the config, and only
            // when both the flag and production are true.
            if (_appsFlyerEnabled && app.isProduction)
            {
                AppsFlyerApi.initialize(APPS_FLYER_KEY, app.gameConfig.appleStoreId);
            }


            // The production Flurry key is used only here, in production builds with the flag on.
            if (_flurryEnabled && app.isProduction)
            {
                FlurryApi.initialize(PROD_FLURY_KEY);
            }


            // Subscribed on every initialize call; logFirstSessionEvent removes itself on its
            // first run, so it reports at most once per subscription.
            app.onStartupComplete += logFirstSessionEvent;

            // Unlike AppsFlyer and Flurry, Google Analytics is set up in every build type when its
            // flag is on.
            if (_googleEnabled)
            {
                setupGoogleAnalytics();
            }
        }

        //--------------------------------------------------------------------------
        //
        //  Setup
        //
        //--------------------------------------------------------------------------

        public void setupGoogleAnalytics()
        {
            // The tracker comes from the Google Analytics instance bound to the Android main
            // activity and is kept in _googleTracker; the tracker ID is read from the game config.
            _googleTracker = GoogleAnalytics.GetInstance(AndroidPlatform.mainActivity).GetTracker(gameConfig.googleTrackerID);

            // Set to DEBUG mode to see the hits sent
            if (app.buildConfig == BuildConfig.CFG_DEBUG || app.buildConfig == BuildConfig.CFG_DEV)
            {
                // Debug logging is switched on through the instance for the game activity's
                // application context, only in debug and dev build configurations.
                GoogleAnalytics.GetInstance(Game.Activity.ApplicationContext).SetDebug(true);

            }

            // Sent once per setup, with category Common, action and label both APP_START, and the
            // numeric value wrapped as a Java Long for the binding.
            _googleTracker.TrackEvent("Common", APP_START, APP_START, new Java.Lang.Long(77));
        }


        //--------------------------------------------------------------------------
        //
        //  Event logging
        //
        //--------------------------------------------------------------------------

        public void logEvent(String value)
        {
            // Every Flurry logging method here follows the same pattern: it checks only
            // _flurryEnabled and otherwise does nothing, so events sent before initialize or with
            // Flurry off are dropped without error.
            if (_flurryEnabled)
            {
                FlurryApi.logEvent(value);
            }
        }

        public void logEvent(String value, String paramName)
        {
            if (_flurryEnabled)
            {
                // The parameter name is forwarded with an empty string as the third argument;
                // GameCenterAction uses this overload for its tap bucket, e.g. GAME_CENTER with
                // "times (3-5)".
                FlurryApi.logEvent(value, paramName, string.Empty);
            }
        }

        public void logEvent(String key, String paramName, String paramValue)
        {
            if (_flurryEnabled)
            {
                // Wraps the single name/value pair in a new one-entry dictionary; a null paramName
                // would make the dictionary initializer throw.
                FlurryApi.logEvent(key, new Dictionary<String, String> { { paramName, paramValue } });
            }
        }

        public void logEvent(String eventName, Dictionary<String, String> dict)
        {
            if (_flurryEnabled)
            {
                FlurryApi.logEvent(eventName, dict);
            }
        }

        /// <summary>
        /// Static, unlike its neighbours, so it can be called without an AnalyticsService instance,
        /// yet it still depends on initialize having set the static flag. End it with endTimedEvent
        /// under the same event name.
        /// </summary>
        public static void logTimedEvent(String eventName, Dictionary<String, String> dict)
        {
            if (_flurryEnabled)
            {
                FlurryApi.logTimedEvent(eventName, dict);
            }
        }

        public void endTimedEvent(String eventName)
        {
            if (_flurryEnabled)
            {
                FlurryApi.endTimedEvent(eventName);
            }
        }

        public void endTimedEvent(String eventName, Dictionary<String, String> dict)
        {
            if (_flurryEnabled)
            {
                FlurryApi.endTimedEvent(eventName, dict);
            }
        }

        /// <summary>
        /// Sends one purchase to two services under separate checks: Flurry gets IAP_CONFIRMED with
        /// the product id under the stuff parameter, and AppsFlyer, in production only, gets the
        /// product id with the price held by the StuffData entry.
        /// </summary>
        public void logPurchase(StuffData stuff)
        {
            if(_flurryEnabled)
            {
                FlurryApi.logEvent(IAP_CONFIRMED, "stuff", stuff.productId);
            }

            if(app.isProduction && _appsFlyerEnabled)
            {
                flyer.logEvent(stuff.productId, stuff.price);
            }
        }

        public void logError(Exception exception)
        {
            if(_flurryEnabled)
            {
                // The exception message is passed both as the error id and as the message,
                // together with the exception itself.
                FlurryApi.logError(exception.Message, exception.Message, exception);
            }
        }

        //--------------------------------------------------------------------------
        //
        //  Event handlers
        //
        //--------------------------------------------------------------------------

        private void logFirstSessionEvent()
        {
            // Unsubscribes first, so the summary is evaluated at one start-up only, even when the
            // session count does not match.
            app.onStartupComplete -= logFirstSessionEvent;

            // Runs only at the start-up whose session count is exactly 2, so the totals stored so
            // far are reported as 1st_session_completed; any other count sends nothing.
            if (appData.sessionCount == 2)
            {
                if(_flurryEnabled)
                {
                    // All three totals are converted to strings, because the parameters are a
                    // string-to-string dictionary.
                    FlurryApi.logEvent("1st_session_completed", new Dictionary<string, string>()
                    {
                        {"levels number", appData.totalCompletedLevels.ToString()},
                        {"wings number", appData.totalWings.ToString()},
                        {"walkthrough", appData.totalMovieWatchCount.ToString()}
                    });
                }
            }
        }


        //--------------------------------------------------------------------------
        //
        //  Apps Flyer
        //
        //--------------------------------------------------------------------------

        private static AppsFlyerApi flyer
        {
            // Shortcut to the shared AppsFlyerApi instance used by logPurchase.
            get { return AppsFlyerApi.instance; }
        }
    }
}

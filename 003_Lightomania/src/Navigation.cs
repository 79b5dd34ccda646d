/*
 * Static entry points for moving between the game's screens, opening external pages and showing
 * modal dialogs. Every screen change goes through changeScreen. It switches immediately for NONE
 * or when transitions are globally off; otherwise a resource-bundle comparison against the current
 * screen chooses between a quick and a loading transition. Level navigation reads and updates the
 * current pack and level in appData, and most screen methods log an analytics event before
 * switching. Dialog helpers build the dialog, place it at half the app width and vertically
 * centered by its height, then show it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Lightomania.Abstracts;
using RallaTo.UserInterface;
using Lightomania.UserInterface.Screens;
using Lightomania.UserInterface.Screens.Transitions;
using Lightomania.UserInterface.Debug;
using RallaTo.Engine.Resources;
using Lightomania.Location;
using RallaTo.Common.Utils;
using Lightomania.Data;
using Lightomania.UserInterface.Dialogs;
using Lightomania.Services;
using RallaTo.Platforms;
using Microsoft.Xna.Framework;
using RallaTo.Display;
using Microsoft.Xna.Framework.Graphics;
using Android.Content.PM;
using Android.Content;
using Android.Net;

namespace Lightomania
{
    class Navigation:AppContext
    {
        public const string BROWSER_FACEBOOK_LIGHTOMANIA_PAGE = "https://www.facebook.com/ExampleGamePage";
        public const string NATIVE_APP_FACEBOOK_LIGHTOMANIA_PAGE = "fb://profile/000000000000000";
        /// <summary>
        /// The {0} placeholder receives the message bundle's language id in gotoPrivacyPolicy.
        /// </summary>
        public const string LIGHTOMANIA_PRIVACY_POLICY_LINK = "http://game.example/privacy-policy-{0}/";

        /// <summary>
        /// Global switch: while false, every changeScreen call switches immediately, whatever
        /// transition is passed.
        /// </summary>
        public static bool transitionsEnabled = true;

        /// <summary>
        /// Requested transition style. Whenever a current screen exists, changeScreen replaces a
        /// QUICK or LOADING request with its own bundle-based choice.
        /// </summary>
        public enum Transitions
        {
            QUICK,
            LOADING,
            NONE
        }


        public static void replayLevel(Transitions transition = Transitions.NONE)
        {
            // Restarts the pack and level stored in appData. Unlike playLevel, the default here is
            // no transition.
            playLevel(appData.packNum, appData.levelNum, transition);
        }

        public static void gotoNextLevel(Transitions transition = Transitions.NONE)
        {
            PackData packData = PackList.getPackByNum(appData.packNum);
            LevelData nextLevel = packData.getLevelData(appData.levelNum + 1);

            // A level number equal to levelsCount is the pack's last level. Example: in a pack of
            // 20 levels, level 20 leads to the pack map. At level 5 with level 6 locked, it leads
            // to the level map; otherwise level 6 is played.
            bool isLastLevel = (appData.levelNum == packData.levelsCount);
            // nextLevel is dereferenced only when this is not the last level.
            bool isLockedLevel = (!isLastLevel ? nextLevel.locked: false);

            if(isLastLevel)
            {
                gotoPackMap(transition);
            }
            else if(isLockedLevel)
            {
                gotoLevelMap(packData.packNum, transition);
            }
            else
            {
                // The pre-increment stores the new level in appData before the screen is built, so
                // a later replayLevel repeats the new level.
                playLevel(appData.packNum, ++appData.levelNum, transition);
            }
        }

        public static void playLevel(int packNum, int levelNum, Transitions transition = Transitions.LOADING)
        {
            changeScreen(new LocationScreen(packNum, levelNum, LocationBehaviour.GAME_PLAY), transition);
        }

        public static void playTutorial(int packNum, int levelNum, Transitions transition = Transitions.NONE)
        {
            changeScreen(new LocationScreen(packNum, levelNum, LocationBehaviour.TUTORIAL_READ), transition);
        }

        public static void recTutorial(int packNum, int levelNum, Transitions transition = Transitions.NONE)
        {
            changeScreen(new LocationScreen(packNum, levelNum, LocationBehaviour.TUTORIAL_WRITE), transition);
        }

        public static void gotoLevelMapDebug(Transitions transition = Transitions.NONE)
        {
            changeScreen(new LevelMapDebugScreen(), transition);
        }

        public static void gotoCredits(Transitions transition = Transitions.NONE)
        {
            app.analytics.logEvent("Screen-CreditsScreen");
            changeScreen(new CreditsScreen(), transition);
        }

        public static void gotoTutorialShop(Transitions transition = Transitions.NONE, AppScreen lastScreen=null)
        {
            app.analytics.logEvent("Screen-MovieShopScreen");
            changeScreen(new MovieShopScreen(lastScreen), transition);
        }


        public static void gotoBuyAllLevelScreen(PackData pack, Transitions transition = Transitions.NONE)
        {
            changeScreen(new BuyAllLevelsScreen(pack), transition);
        }

        public static void gotoLevelMap(int packNum, Transitions transition = Transitions.NONE)
        {
            app.analytics.logEvent("Screen-LevelSelectScreen");
            // The pack is written to app data before the screen is created, since
            // LevelSelectScreen receives no pack argument.
            AppContext.app.data.packNum = packNum;
            changeScreen(new LevelSelectScreen(), transition);
        }

        public static void gotoPackMap(Transitions transition = Transitions.NONE)
        {
            app.analytics.logEvent("Screen-PackSelectScreen");
            changeScreen(new PackSelectScreen(), transition);
        }

        public static void gotoMainMenu(bool showTransition = false, Transitions transition = Transitions.NONE)
        {
            app.analytics.logEvent("Screen-MainMenu");
            changeScreen(new MainMenu(showTransition), transition);
        }

        public static void gotoAllPacksPassedScreen(Transitions transition = Transitions.NONE)
        {
            int totalWings=0;

            // Sums the wings of every pack for the analytics payload only; the total is not passed
            // to the screen.
            foreach (PackData pack in PackList.packList)
            {
                totalWings += PackList.totalWings(pack);
            }

            app.analytics.logEvent("All packs complete screen", new Dictionary<string, string>
            {
                {"totalWings", totalWings.ToString()},
                {"inAppWasBought", appData.haveAllMovies.ToString()}
            });

            changeScreen(new AllPacksPassedScreen(), transition);
        }

        public static void gotoLevelComplete(Transitions transition = Transitions.LOADING)
        {
            app.analytics.logEvent("Screen-LevelCompleteScreen");
            changeScreen(new LevelCompleteScreen(), transition);
        }

        public static void gotoPackComplete(Transitions transition = Transitions.LOADING)
        {
            app.analytics.logEvent("Screen-PackCompleteScreen");
            changeScreen(new PackCompleteScreen(), transition);
        }

        public static void gotoIntro(Transitions transition = Transitions.LOADING)
        {
            app.analytics.logEvent("Screen-IntroScreen");
            changeScreen(new IntroScreen(), transition);
        }

        public static void gotoFullVersion(String fromLocation)
        {

            // Only records an analytics event with progress figures and the calling location; no
            // screen or page is opened here.
            app.analytics.logEvent(
                "Goto full version",
                new Dictionary<string, string>
                    {
                        {"levels number", appData.totalCompletedLevels.ToString()},
                        {"walkthrough", appData.totalMovieWatchCount.ToString()},
                        {"location", fromLocation}
                    });
        }

        public static void rateApp()
        {
            // Opens the store page URL from the market config through the platform instance.
            AppPlatform.instance.openUrl(gameConfig.market.appUrl);
        }

        public static void gotoFaceBookPage()
        {
            app.analytics.logEvent("Goto Facebook page");

            gotoFaceBookAndroid();
        }

        private static void gotoFaceBookAndroid()
        {
            // Uses the game activity's Android package manager to look for the Facebook app.
            PackageManager pm = Game.Activity.PackageManager;

            try 
            {
                // GetPackageInfo throws when the package is not installed, which sends control to
                // the catch and the browser page.
                pm.GetPackageInfo("com.facebook.katana", 0);

                Intent fbIntent = new Intent(Intent.ActionView, Android.Net.Uri.Parse(NATIVE_APP_FACEBOOK_LIGHTOMANIA_PAGE));
                // Android requires NewTask when an activity is started from the application
                // context rather than from an activity.
                fbIntent.AddFlags(ActivityFlags.NewTask);
                Game.Activity.ApplicationContext.StartActivity(fbIntent);

            } catch (Exception e) {
                // Any failure, whether from a missing app or from starting the activity, falls
                // back to opening the web page through the platform.
                app.platform.openUrl(BROWSER_FACEBOOK_LIGHTOMANIA_PAGE);
            }
        }

        public static void gotoPrivacyPolicy()
        {
            app.analytics.logEvent("Goto privacy policy");
            // The current language id is formatted into the link before it is opened.
            AppPlatform.instance.openUrl(string.Format(LIGHTOMANIA_PRIVACY_POLICY_LINK, appData.messageBundle.langId));
        }

        private static void changeScreen(AppScreen screen, Transitions transition)
        {
            // NONE always skips the bundle comparison.
            if(transition == Transitions.NONE || !transitionsEnabled)
            {
                changeScreenNow(screen);
                return;
            }

            List<ResourceBundle> currentScreenBundle = null;

            // With no current screen, the requested QUICK or LOADING is kept as passed.
            if(UI.currentScreen != null)
            {
                AppScreen appScreen = UI.currentScreen as AppScreen;
                currentScreenBundle = appScreen.bundles.ToList();
            }

            if(currentScreenBundle != null)
            {
                // The request is overridden here. A LOADING request becomes QUICK when the next
                // screen needs no new bundles, and a QUICK request becomes LOADING when it does.
                transition = getTransitionType(currentScreenBundle, screen.bundles.ToList());
            }

            if(transition == Transitions.QUICK)
            {
                changeScreenQuickly(screen);
            }
            else if(transition == Transitions.LOADING)
            {
                changeScreenWithLoading(screen);
            }
            else
            {
                changeScreenNow(screen);
            }
        }

        private static Transitions getTransitionType(List<ResourceBundle> currentScreenBundle, List<ResourceBundle> nextScreenBudles)
        {
            bool existsNewResources = false;

            foreach (ResourceBundle nextScreenBudle in nextScreenBudles)
            {
                // The OR keeps the flag true once any bundle of the next screen is missing from
                // the current one; Contains compares bundles with Equals. Example: current
                // [common, menu] and next [common, level] give LOADING, while next [common] or an
                // empty list gives QUICK.
                existsNewResources = (currentScreenBundle.Contains(nextScreenBudle) ? false : true) || existsNewResources;
            }
            if(existsNewResources)
            {
                return Transitions.LOADING;
            }

            return Transitions.QUICK;
        }

        public static void changeScreenNow(AppScreen screen)
        {
            // The old screen is removed before the new bundles are requested. The new screen is
            // shown only from the callback, once useBundles completes.
            UI.removeScreen();
            ResourceManager.useBundles(screen.bundles, delegate {
                UI.changeScreen(screen);
            });
        }

        private static void changeScreenQuickly(AppScreen screen)
        {
            if(UI.currentScreen != null)
            {
                // The outgoing screen is deactivated before the transition object plays and takes
                // over the switch.
                UI.currentScreen.deactivate();
            }

            new FastScreenTransition(screen).play();
        }

        public static void changeScreenWithLoading(AppScreen screen)
        {
            if (UI.currentScreen != null)
            {
                UI.currentScreen.deactivate();
            }

            new DefaultScreenTransition(screen).play();
        }

        public static void showConfirmationDialog(string caption, string message, Action confirmAction, Action cancelAction = null, Transitions transition = Transitions.QUICK)
        {
            ConfirmationDialog confirmationDialog = new ConfirmationDialog(caption, message, confirmAction, cancelAction);
            // X is half the app width, and Y is the top offset that centers the dialog vertically.
            // For example, an app height of 768 and a dialog height of 400 give 184.
            confirmationDialog.position = new Vector2(appSize.X*.5f, (appSize.Y - confirmationDialog.size.Y) * .5f);
            confirmationDialog.show();
        }

        public static void showBuyFullVersionDialog(Action confirmAction)
        {
            BuyFullVersionDialog confirmationDialog = new BuyFullVersionDialog(confirmAction);
            confirmationDialog.position = new Vector2(appSize.X * .5f, (appSize.Y - confirmationDialog.size.Y) * .5f);
            confirmationDialog.show();
        }

        public static void showHelpDialog(Transitions transition = Transitions.QUICK)
        {
            AppContext.app.analytics.logEvent("Dialog-Help");

            HelpDialog helpDialog = new HelpDialog();
            helpDialog.position = new Vector2(appSize.X * .5f, (appSize.Y - helpDialog.size.Y) * .5f);

            helpDialog.show();
        }

        public static void showCaptureDialog(Action successAction, Action failAction = null, Transitions transition = Transitions.QUICK)
        {
            // With the parental gate off, successAction runs immediately and no dialog is created,
            // so failAction is never invoked on this path.
            if(gameConfig.parentalGateEnabled == false)
            {
                successAction.Invoke();
                return;
            }

            CaptureDialog captureDialog = new CaptureDialog(successAction, failAction);
            captureDialog.position = new Vector2(appSize.X * .5f, (appSize.Y - captureDialog.size.Y) * .5f);
            captureDialog.show();
        }

        public static void showJoinFacebookDialog(Action successAction, Action failAction = null)
        {
            JoinFacebookDialog dialog = new JoinFacebookDialog(successAction, failAction);
            dialog.position = new Vector2(appSize.X * .5f, (appSize.Y - dialog.size.Y) * .5f);
            dialog.show();
        }

        public static void showNextPackUnlockedDialog(Action successAction)
        {
            // Logs the pack number held in appData at the moment the dialog opens.
            AppContext.app.analytics.logEvent("Pack unlocked dialog", "packNum", appData.packNum.ToString());
            NextPackUnlockedDialog captureDialog = new NextPackUnlockedDialog(successAction);
            captureDialog.position = new Vector2(appSize.X * .5f, (appSize.Y - captureDialog.size.Y) * .5f);
            captureDialog.show();
        }

        public static void showSoundSettingsDialog()
        {
            SoundSettingsDialog soundSettingsDialog = new SoundSettingsDialog();
            // Positioning is left to the dialog's own showAtCenter rather than the manual
            // placement used by the other dialogs.
            soundSettingsDialog.showAtCenter();
        }
    }
}

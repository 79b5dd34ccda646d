/*
 * Runs the app's startup sequence. `execute` picks the post-startup action and shows a preloader.
 * When the preloader reports ready, the persistent bundles are loaded, and `doStartup` then runs
 * once they finish. `doStartup` initialises pools, saved data and services, and runs the chosen
 * action. It signals startup complete at the very end.
 */
using Lightomania.Abstracts;
using Lightomania.Bundles;
using Lightomania.Data;
using Lightomania.Debug;
using Lightomania.UserInterface.Screens;
using Microsoft.Xna.Framework;
using RallaTo.Common.Utils;
using RallaTo.Display;
using RallaTo.Engine.Resources;
using RallaTo.Motion;
using RallaTo.Services.AppPurchases;
using Action = System.Action;

namespace Lightomania
{
    public class StartupCommand : AppCommand
    {
        /// <summary>
        /// Static, so the action chosen by the latest `execute` is what `doStartup` later runs.
        /// </summary>
        private static Action _startupAction;



        public StartupCommand() { }

        public override void execute()
        {
            // Chosen before any loading, so dev mode is read at command time.
            _startupAction = getStartupAction();

            var preloaderScreen = new PreloaderScreen();
            // Resource loading waits for the preloader's ready event, so the preloader is on
            // screen while bundles load.
            preloaderScreen.readyEvent += it =>
            {
                loadResources();
            };

            Navigation.changeScreenNow(preloaderScreen);
        }

        private void loadResources()
        {
            // `doStartup` is passed as the completion callback; everything in it depends on the
            // persistent bundles being loaded.
            ResourceManager.addBundles(AppBundles.persistentBundles, doStartup);
        }

        private void doStartup()
        {
            // Reads a frame from a loaded bundle, which is why this step cannot come before
            // `loadResources` completes.
            Stage.pixel = CommonBundle.pixel.frames[0];

            initObjectPools();

            AppContext.appData.updateDate();
            AppContext.appData.sessionCount++;

            AppContext.app.deviceNotifications.initialize();
            AppContext.app.campaignService.initialize();

            AppContext.appData.achievements.updateDataWithGameCenter();

            // Runs the action picked in `getStartupAction`: either the main menu with no
            // transition or the dev startup.
            EventUtil.dispatch(_startupAction);

            // Purchases are skipped entirely on the Amazon configuration, and also when the config
            // disables them.
            if (AppContext.gameConfig != GameConfig.AMAZON && AppContext.gameConfig.purchasesEnabled)
            {
                AppContext.app.purchases.initialize();
                AppPurchasesApi.requestProductData();
            }

            AppCheats.initialize();
            if (AppCheats.instance != null)
            {
                AppCheats.instance.refreshCheatsOverride();
            }

            // Last step, so listeners see every service above already initialised.
            AppContext.app.dispatchOnStartupComplete();
        }

        private static void initObjectPools()
        {
            Sprite.initPool(256);
            MovieClip.initPool(256);
            Location.Components.BitmapEffect.pool.precacheObjects(100);
            Location.Components.ParticlesExplode.initPool(100);
            TweenManager.initPool(50, 4, 4);
        }

        private Action getStartupAction()
        {
            // Outside dev mode it goes to the main menu without a transition; in dev mode it runs
            // `StartupDev.execute` instead.
            return !AppContext.app.isDevMode
                ? (Action)(() => Navigation.gotoMainMenu(transition: Navigation.Transitions.NONE))
                : new StartupDev().execute;
        }
    }
}

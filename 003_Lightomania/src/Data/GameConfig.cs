/*
 * Defines the fixed set of per-store build configurations as static instances. Each carries its
 * platform, market, storage id, feature switches, service keys and a hook that writes
 * store-specific product ids into StuffData items. Every instance registers itself by name in a
 * static dictionary from its constructor, so name lookup works once the class is initialized. The
 * active configuration is read elsewhere as app.gameConfig: AppPersister takes its storageId from
 * it and compares it against AMAZON.
 */
using System;
using System.Collections.Generic;
using RallaTo.Services.Markets;
using static Lightomania.Data.StuffData;
using Microsoft.Xna.Framework;

namespace Lightomania.Data
{
    public class GameConfig
    {
        /// <summary>
        /// Must stay declared above the config instances. Static fields initialize in text order
        /// and each GameConfig constructor writes into this dictionary, so moving it below them
        /// would leave it null while they are built.
        /// </summary>
        static readonly Dictionary<string, GameConfig> entries =
            new Dictionary<string, GameConfig>();
        
        /// <summary>
        /// Uses the Dictionary indexer, so an unknown name throws KeyNotFoundException.
        /// PLAY_MARKET, AMAZON and PLAY_PHONE all use V_ANDROID, each replacing the previous entry,
        /// so "android" resolves to PLAY_PHONE, the last one initialized.
        /// </summary>
        public static readonly Func<string, GameConfig> getEntry =
            name => entries[name];
        /// <summary>
        /// Returns the registry key, which maps back through getEntry only for the config that was
        /// registered last under that name.
        /// </summary>
        public static readonly Func<GameConfig, string> getName =
            entry => entry.name;

        /// <summary>
        /// Registry keys. Several configs may share one, and only the last one registered under it
        /// can be reached through getEntry.
        /// </summary>
        public const string V_ANDROID = "android";
        public const string V_WINDOWS_PHONE = "windows_phone";
        public const string V_IOS_FREE = "ios_free";
        public const string V_IOS_FULL = "ios_full";
        
        /// <summary>
        /// Fields left out of an initializer keep their declared defaults; here
        /// consumeProductsEnabled stays false and showDialogCloseIcons stays true.
        /// </summary>
        public static readonly GameConfig PLAY_MARKET =
            new GameConfig(V_ANDROID)
        {
            os = PlatformOS.ANDROID,
            appName = "Lightomania",
            appBundleId = "com.cyvotix.lightomaniahd",
            storageId = "Lightomania_a",
            isLightVersion = false,
            parentalGateEnabled = false,
            flurryEnabled = true,
            appsFlyerEnabled = false,
            gameCenterEnabled = false,
            gameCenterButtonShow = false,
            tutorialShopEnabled = true,
            purchasesEnabled = true,
            offerPlayTutorialIfNotPlayed = false,
            cheatsEnabled = false,
            showRateAppDialog = true,
            defaultUnlockedLevels = 1,
            buyLevelsPurchaseEnabled = false,
            firstLevel = new Vector2(1,1),
            googleAnalyticsEnabled = true,
            googleTrackerID = "<GOOGLE_TRACKER_ID_1>",
            showFullVersionButton = false,


            flurryProdKey = "<FLURRY_KEY_PLAY_MARKET>",
            appsFlyerAppKey = string.Empty,
            parseAppId = string.Empty,
            parseRestApiKey = string.Empty,

            market = new GoogleMarket("com.cyvotix.lightomaniahd"),

            initStuffDataMethod = initPlayMarketMarketStuffData
        };
        
        /// <summary>
        /// Uses the same bundle id and storageId as PLAY_MARKET, so both read and write the same
        /// saved data. It also enables consumable products and game center, and it is the config
        /// AppPersister.saveData checks before posting achievements.
        /// </summary>
        public static readonly GameConfig AMAZON =
            new GameConfig(V_ANDROID)
        {
            os = PlatformOS.ANDROID,
            appName = "Lightomania",
            appBundleId = "com.cyvotix.lightomaniahd",
            storageId = "Lightomania_a",
            isLightVersion = false,
            parentalGateEnabled = false,
            flurryEnabled = true,
            appsFlyerEnabled = false,
            gameCenterEnabled = true,
            gameCenterButtonShow = true,
            tutorialShopEnabled = true,
            purchasesEnabled = true,
            offerPlayTutorialIfNotPlayed = false,
            cheatsEnabled = false,
            showRateAppDialog = true,
            defaultUnlockedLevels = 1,
            buyLevelsPurchaseEnabled = false,
            firstLevel = new Vector2(1,1),
            consumeProductsEnabled = true,
            googleAnalyticsEnabled = true,
            googleTrackerID = "<GOOGLE_TRACKER_ID_2>",
            showFullVersionButton = false,
            
            flurryProdKey = "<FLURRY_KEY_AMAZON>",
            appsFlyerAppKey = string.Empty,
            parseAppId = string.Empty,
            parseRestApiKey = string.Empty,
            
            market = new AmazonMarket("com.cyvotix.lightomaniahd"),
            
            initStuffDataMethod = initAmazonMarketStuffData
        };

        /// <summary>
        /// Differs from the other Android configs in several ways: its own storageId keeps its
        /// saves apart, the rate dialog is hidden, isPlayPhoneVersion is set and it uses its own
        /// product-id hook.
        /// </summary>
        public static readonly GameConfig PLAY_PHONE =
            new GameConfig(V_ANDROID)
        {
            os = PlatformOS.ANDROID,
            appName = "Lightomania",
            appBundleId = "com.cyvotix.lightomaniahd",
            storageId = "Lightomania_playPhone",
            isLightVersion = false,
            parentalGateEnabled = false,
            flurryEnabled = true,
            appsFlyerEnabled = false,
            gameCenterEnabled = true,
            gameCenterButtonShow = true,
            tutorialShopEnabled = true,
            purchasesEnabled = true,
            offerPlayTutorialIfNotPlayed = false,
            cheatsEnabled = false,
            showRateAppDialog = false,
            defaultUnlockedLevels = 1,
            buyLevelsPurchaseEnabled = false,
            firstLevel = new Vector2(1,1),
            consumeProductsEnabled = true,
            googleAnalyticsEnabled = true,
            googleTrackerID = "<GOOGLE_TRACKER_ID_3>",
            showFullVersionButton = false,
            
            flurryProdKey = "<FLURRY_KEY_PLAY_PHONE>",
            appsFlyerAppKey = string.Empty,
            parseAppId = string.Empty,
            parseRestApiKey = string.Empty,
            
            market = new GoogleMarket("com.cyvotix.lightomaniahd"),
            
            initStuffDataMethod = initPlayPhoneMarketStuffData,
            isPlayPhoneVersion = true
        };

        /// <summary>
        /// The only config that unlocks six levels by default, enables the buy-levels purchase and
        /// turns off dialog close icons. Its hook also marks ALL_LEVELS as available.
        /// </summary>
        public static readonly GameConfig WINDOWS_PHONE =
            new GameConfig(V_WINDOWS_PHONE)
        {
            os = PlatformOS.WINDOWS_PHONE,
            appName = "Lightomania",
            appBundleId = "com.cyvotix.lightomaniahd",
            storageId = "Lightomania_WP8",
            isLightVersion = false,
            parentalGateEnabled = false,
            flurryEnabled = true,
            appsFlyerEnabled = false,
            gameCenterEnabled = false,
            gameCenterButtonShow = false,
            tutorialShopEnabled = true,
            purchasesEnabled = true,
            offerPlayTutorialIfNotPlayed = false,
            cheatsEnabled = false,
            showRateAppDialog = false,
            defaultUnlockedLevels = 6,
            buyLevelsPurchaseEnabled = true,
            firstLevel = new Vector2(0,1),
            consumeProductsEnabled = true,
            showDialogCloseIcons = false,
            googleAnalyticsEnabled = false,
            googleTrackerID = "<GOOGLE_TRACKER_ID_3>",
            showFullVersionButton = false,
            
            flurryProdKey = "<FLURRY_KEY_WINDOWS_PHONE>",
            appsFlyerAppKey = string.Empty,
            parseAppId = string.Empty,
            parseRestApiKey = string.Empty,
            
            market = new WP8Market("com.cyvotix.lightomania"),
            
            initStuffDataMethod = initWindowsPhoneMarketStuffData,
            isPlayPhoneVersion = false
        };
        
        /// <summary>
        /// The light build: purchases and the tutorial shop are off, no levels are unlocked by
        /// default and the full-version button is shown. googleTrackerID is not set here, so it
        /// stays null.
        /// </summary>
        public static readonly GameConfig IOS_FREE = 
            new GameConfig(V_IOS_FREE)
        {
            os = PlatformOS.IOS,
            appName = "LightomaniaFree",
            appBundleId = "com.cyvotix.lightomaniafree",
            storageId = "Lightomania_free",
            isLightVersion = true,
            parentalGateEnabled = true,
            flurryEnabled = true,
            appsFlyerEnabled = true,
            gameCenterEnabled = false,
            gameCenterButtonShow = true,
            tutorialShopEnabled = false,
            purchasesEnabled = false,
            offerPlayTutorialIfNotPlayed = false,
            cheatsEnabled = false,
            showRateAppDialog = true,
            defaultUnlockedLevels = 0,
            showFullVersionButton = true,
            buyLevelsPurchaseEnabled = false,
            firstLevel = new Vector2(0,1),
            consumeProductsEnabled = false,
            
            flurryProdKey = "<FLURRY_KEY_IOS_FREE>",
            appsFlyerAppKey = "<APPSFLYER_APP_KEY>",
            parseAppId = "<PARSE_APP_ID_FREE>",
            parseRestApiKey = "<PARSE_REST_API_KEY_FREE>",
            parseNetKey = "<PARSE_NET_KEY_FREE>",
            parseAppIdDev = "<PARSE_APP_ID_DEV>",
            parseRestApiKeyDev = "<PARSE_REST_API_KEY_DEV>",
            parseNetKeyDev = "<PARSE_NET_KEY_DEV>",
            appleStoreId = "<APPLE_STORE_ID_FREE>",

            market = new AppleMarket("<APPLE_STORE_ID_FREE>"),
            
            initStuffDataMethod = initAppStoreStuffData
        };
        
        /// <summary>
        /// The only config with the restore-purchase button and the play-tutorial offer enabled. It
        /// shares the app-store product hook with IOS_FREE.
        /// </summary>
        public static readonly GameConfig IOS_FULL =
            new GameConfig(V_IOS_FULL)
        {
            os = PlatformOS.IOS,
            appName = "Lightomania",
            appBundleId = "com.cyvotix.lightomania",
            storageId = "Lightomania",
            isLightVersion = false,
            parentalGateEnabled = true,
            flurryEnabled = true,
            appsFlyerEnabled = true,
            gameCenterEnabled = true,
            gameCenterButtonShow = true,
            tutorialShopEnabled = true,
            purchasesEnabled = true,
            offerPlayTutorialIfNotPlayed = true,
            cheatsEnabled = false,
            showRateAppDialog = true,            
            defaultUnlockedLevels = 1,
            buyLevelsPurchaseEnabled = false,
            showRestorePurchaseButton = true,
            firstLevel = new Vector2(0,1),
            consumeProductsEnabled = false,
            showFullVersionButton = false,
            
            flurryProdKey = "<FLURRY_KEY_IOS_FULL>",
            appsFlyerAppKey = "<APPSFLYER_APP_KEY>",
            parseAppId = "<PARSE_APP_ID_FULL>",
            parseRestApiKey = "<PARSE_REST_API_KEY_FULL>",
            parseNetKey = "<PARSE_NET_KEY_FULL>",
            parseAppIdDev = "<PARSE_APP_ID_DEV>",
            parseRestApiKeyDev = "<PARSE_REST_API_KEY_DEV>",
            parseNetKeyDev = "<PARSE_NET_KEY_DEV>",
            appleStoreId = "<APPLE_STORE_ID_FULL>",

            market = new AppleMarket("<APPLE_STORE_ID_FULL>"),
            
            initStuffDataMethod = initAppStoreStuffData
        };
        
        /// <summary>
        /// Registry key, assigned by the constructor and returned by getName.
        /// </summary>
        public string name;
        public PlatformOS os;
        public IMarket market;
        public string appName;
        public string appBundleId;
        /// <summary>
        /// Key under which AppPersister stores and deletes saved state; configs with the same value
        /// share one save.
        /// </summary>
        public string storageId;
        public bool isLightVersion;
        public bool parentalGateEnabled;
        public bool flurryEnabled;
        public bool appsFlyerEnabled;
        public bool gameCenterEnabled;
        public bool gameCenterButtonShow;
        public bool tutorialShopEnabled;
        public bool purchasesEnabled;
        public bool offerPlayTutorialIfNotPlayed;
        public bool cheatsEnabled;
        public bool googleAnalyticsEnabled;
        public bool buyLevelsPurchaseEnabled;
        public bool showRestorePurchaseButton;
        /// <summary>
        /// Defaults to true; only WINDOWS_PHONE turns it off.
        /// </summary>
        public bool showDialogCloseIcons = true;

        public string googleTrackerID;
        /// <summary>
        /// Number of levels unlocked at start, from 0 on IOS_FREE to 6 on WINDOWS_PHONE in these
        /// configs.
        /// </summary>
        public int defaultUnlockedLevels;
        public bool showFullVersionButton;
        /// <summary>
        /// Default used by any config that does not set it; the three Android configs override it
        /// with (1,1).
        /// </summary>
        public Vector2 firstLevel = new Vector2(0,1);

        public string flurryProdKey;
        public string appsFlyerAppKey;
        public string parseAppId;
        public string parseRestApiKey;
        public string parseNetKey;
        public string parseAppIdDev;
        public string parseRestApiKeyDev;
        public string parseNetKeyDev;
        public string appleStoreId;
        public bool showRateAppDialog;
        public bool consumeProductsEnabled;
        /// <summary>
        /// Each hook writes product ids into the shared static StuffData items, so whichever hook
        /// runs last decides the ids in use. A hook has no effect until it is called.
        /// </summary>
        public Action initStuffDataMethod;
        public bool isPlayPhoneVersion;

        /// <summary>
        /// Assigns name and registers this instance in one step; a later config with the same name
        /// replaces it in the dictionary.
        /// </summary>
        public GameConfig(string name)
        {
            entries[this.name = name] = this;
        }
        /// <summary>
        /// Sets the same values as the Play Market and Amazon hooks, but each store keeps its own
        /// method.
        /// </summary>
        private static void initAppStoreStuffData()
        {
            MOVIES_ALL.productId = "walkthrough_0";
            ALL_LEVELS.productId = "all_levels_0";
            TEST_1.productId = "test_1";
            TEST_2.productId = "test_2";
            MOVIES_ALL.avaliable = true;
        }

        private static void initPlayMarketMarketStuffData()
        {
            MOVIES_ALL.productId = "walkthrough_0";
            ALL_LEVELS.productId = "all_levels_0";
            TEST_1.productId = "test_1";
            TEST_2.productId = "test_2";
            MOVIES_ALL.avaliable = true;
        }

        /// <summary>
        /// The only hook with a different MOVIES_ALL product id; its other ids match the app-store
        /// hook.
        /// </summary>
        private static void initPlayPhoneMarketStuffData()
        {
            MOVIES_ALL.productId = "4528";
            ALL_LEVELS.productId = "all_levels_0";
            TEST_1.productId = "test_1";
            TEST_2.productId = "test_2";
            MOVIES_ALL.avaliable = true;
        }

        private static void initAmazonMarketStuffData()
        {
            MOVIES_ALL.productId = "walkthrough_0";
            ALL_LEVELS.productId = "all_levels_0";
            TEST_1.productId = "test_1";
            TEST_2.productId = "test_2";
            MOVIES_ALL.avaliable = true;
        }

        /// <summary>
        /// Besides setting the usual ids, this is the only hook that also makes ALL_LEVELS
        /// available.
        /// </summary>
        private static void initWindowsPhoneMarketStuffData()
        {
            MOVIES_ALL.productId = "walkthrough_0";
            ALL_LEVELS.productId = "all_levels_0";
            TEST_1.productId = "test_1";
            TEST_2.productId = "test_2";
            MOVIES_ALL.avaliable = true;
            ALL_LEVELS.avaliable = true;
        }
    }
}

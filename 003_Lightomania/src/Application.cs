/*
 * Application singleton that wires the game together. createInstance sets log levels, then
 * initialize runs version, platform, log services, resources, data and display setup in that
 * order. The display step starts the stage, and its ready callback computes the logical app size
 * and root scale, sets up the UI and music, and queues StartupCommand. At run time it holds the
 * services, persistence, mute flags and build-type checks.
 */
using System;
using RallaTo.Common.Logging;
using RallaTo.Common.Logging.Adapters;
using RallaTo.Common.Utils;
using RallaTo.Display;
using RallaTo.Display.Utils;
using RallaTo.Engine.Media;
using RallaTo.Engine.Resources;
using RallaTo.Platforms;
using RallaTo.Projects;
using RallaTo.UserInterface;
using RallaTo.UserInterface.Controls;
using Lightomania.Abstracts;
using Lightomania.Bundles;
using Lightomania.Data;
using Lightomania.Platforms;
using Lightomania.Platforms.Windows;
using Lightomania.Services;
using Lightomania.UserInterface;
using Microsoft.Xna.Framework;
using Math = System.Math;

namespace Lightomania {
	public class Application {
		private static Logger _logger;

		public static Action devPlatformInitCommand;
		public const string APP_VERSION = "1.2.3";
		public const string APP_VERSION_WP8 = "1.2.3.0";
		public static Vector2 MIN_APP_SIZE = new Vector2(640, 960);
		public static Vector2 MAX_APP_SIZE = new Vector2(768, 1136);
		public const int FRAME_RATE = 60;

		public static Application instance { get; internal set; }

		public readonly BuildConfig buildConfig;
		public GameConfig gameConfig;
		public AppData data { get; private set; }
		public AppPlatform platform { get; private set; }
		public PerformanceLevel performanceLevel { get; private set; }
		public Vector2 size { get; private set; }
		public Rectangle sizeRect { get; private set; }
		public event Action onStartupComplete;
		public Application(BuildConfig buildConfig) {
			this.buildConfig = buildConfig;
		}
		public static void createInstance(BuildConfig buildConfig, GameConfig gameConfig) {
			// Debug and dev builds log at INFO; every other build logs only errors.
			if (buildConfig == BuildConfig.CFG_DEBUG || buildConfig == BuildConfig.CFG_DEV) {
				Logger.defaultLevel = LogLevel.INFO;
			} else {
				Logger.defaultLevel = LogLevel.ERROR;
			}
			// Wrapping the adapter keeps a history that getLog later reads.
			Logger.defaultAdapter = new HistoryLogAdapter(Logger.defaultAdapter);
			_logger = Logger.create<Application>();
			_logger.info("creating application...");
			instance = new Application(buildConfig);
			instance.initialize(gameConfig);
		}

		public LMusic lMusic;
		public void initialize(GameConfig gameConfig) {
			this.gameConfig = gameConfig;
			_notificationController = new NotificationController();
			// Order matters: resources need the platform's asset path, and data needs the platform
			// language.
			initVersion();
			initPlatform();
			initLogServices();
			initResources();
			initData();
			initDisplay();
		}

		public void dispatchOnStartupComplete() {
			EventUtil.dispatch(onStartupComplete);
		}
		private void initLogServices() {
			analytics.initialize();
			errorService.initialize();
		}

		public readonly ErrorService errorService = new ErrorService();
		public readonly DebugService debug = new DebugService();
		public readonly AnalyticsService analytics = new AnalyticsService();
		public readonly PurchasesService purchases = new PurchasesService();
		public readonly DeviceNotificationService deviceNotifications = new DeviceNotificationService();
		public readonly CampaignService campaignService = new CampaignService();
		private void initVersion() {
			AppInfo.version = APP_VERSION + "_" + buildConfig.getName() + "." + VersionInfo.buildNumber;
			_logger.infoFormat("App Version: {0}", AppInfo.version);
		}

		private void initPlatform() {
			platform = AppPlatform.instance;
			if (devPlatformInitCommand != null) {
				devPlatformInitCommand();
			}
			performanceLevel = new WindowsPerformanceLevel(platform);
			// This is a provisional size from the raw stage; setupSizeAndScale replaces it once
			// the stage is ready.
			AppContext.appBounds = Stage.size.toRect();
		}

		private void initResources() {
			ResourceManager.contentRoot = platform.assetPath;
			ResourceManager.useHighDefTextures = platform.highDefTextures;
			ResourceManager.cacheDescriptions = true;
		}


		private AppPersister _persister;
		private void initData() {
			data = new AppData();
			PackList.setPlatformPackSetting();
			_persister = new AppPersister();
			_persister.loadData();
			data.setPreferredLang(platform.langId);
			PackList.initialize();
			// A GUID is created only when the loaded data holds none.
			if (data.appGUID == null) {
				data.appGUID = Guid.NewGuid().ToString();
			}
			gameConfig.initStuffDataMethod();
			_logger.infoFormat("App GUID: {0}", data.appGUID);
		}

		private void initDisplay() {
			DisplayObject.defaultTicksPerFrame = 2;
			RallaTo.Engine.Particles.ParticlesEmitter.globalScale = 0.5f;
			// Lower performance levels, below 1, get 30 particles per emitter, and others get 50.
			RallaTo.Engine.Particles.ParticlesEmitter.particlesPerEmitter = performanceLevel.level < 1 ? 30 : 50;
			Stage.initialize(DisplayOrientation.Portrait | DisplayOrientation.PortraitDown);
			Stage.fillColor = Color.Black;
			Stage.frameRate = FRAME_RATE;
			Stage.graphicsDeviceManager.SupportedOrientations = DisplayOrientation.Portrait | DisplayOrientation.PortraitDown;
			Stage.useFillColor = true;
			Stage.fillColor = Color.Black;
			Stage.run(onStageReady);
		}

		/// <summary>
		/// Fits the portrait stage into a logical size with a width clamped to 640–768 and a height
		/// of at most 1136, then scales the root to fill the stage. Example: 1080×1920 gives w=768
		/// and h≈1365. That exceeds 1136, so k=min(1, 1136/1365)≈0.832, w≈639 and h≈1136, and the
		/// root scale is about 1080/639≈1.69.
		/// </summary>
		public void setupSizeAndScale() {
			Point stageSize = Stage.size;
			// A landscape reading is swapped so X is always the short side.
			if (stageSize.Y < stageSize.X) {
				stageSize = new Point(stageSize.Y, stageSize.X);
			}
			float w = MathHelper.Clamp(stageSize.X, MIN_APP_SIZE.X, MAX_APP_SIZE.X);
			float s = stageSize.X / w;
			float h = stageSize.Y / s;
			if (h > MAX_APP_SIZE.Y) {
				float k1 = w / MAX_APP_SIZE.X;
				float k2 = MAX_APP_SIZE.Y / h;
				float k = Math.Min(k1, k2);
				w = MAX_APP_SIZE.X * k;
				s = stageSize.X / w;
				h = stageSize.Y / s;
			}
			size = new Vector2((float)Math.Ceiling(w), (float)Math.Ceiling(h));
			AppContext.appBounds = size.toRect();
			Stage.root.scaleXY = stageSize.X / w;
		}

		private void onStageReady() {
			// The size must be set before UI.initialize reads appSizeRect.
			setupSizeAndScale();
			UI.initialize(Stage.root, AppContext.appSizeRect);
			UI.screenChangedEvent += onScreenChange;
			lMusic = new LMusic(music);
			// Startup is queued on the stage instead of run inside this callback.
			Stage.addEvent(new StartupCommand().execute);
		}

		public void userResetGame() {
			// The reset is saved immediately, after the platform pack setting is reapplied to the
			// fresh data.
			data.resetPersistentData();
			PackList.setPlatformPackSetting();
			saveNow();
		}
		/// <summary>
		/// The cheats' reset, from any screen: the same reset as the user's, then the main menu,
		/// so no screen keeps showing the old progress.
		/// </summary>
		public void cheatsResetGame() {
			userResetGame();
			Navigation.gotoMainMenu(false, Navigation.Transitions.NONE);
		}
		public void saveNow() {
			_persister.saveNow();
		}
		public void saveLater() {
			_persister.saveLater();
		}

		public readonly MusicPlayer music = new MusicPlayer();
		public readonly AppSounds sounds = new AppSounds();
		public event Action showPlayPhoneIcon;
		public event Action hidePlayPhoneIcon;

		private void onScreenChange(WindowBase screen) {
			UI.hideAllDialogs();
		}

		public void exit() {
			Stage.dispose(() => ResourceManager.dispose());
		}

		private bool _musicMuted;

		public bool musicMuted {
			get { return _musicMuted; }
			set {
				// Only a real change is applied to the player and scheduled for saving.
				if (_musicMuted != value) {
					_musicMuted = value;
					music.muted = _musicMuted;
					saveLater();
				}
			}
		}
		private bool _effectsMuted;

		public bool effectsMuted {
			get { return _effectsMuted; }
			set {
				if (_effectsMuted != value) {
					_effectsMuted = value;
					sounds.muted = _effectsMuted;
					saveLater();
				}
			}
		}

		public PersistenceProvider storage {
			get { return PersistenceProvider.instance; }
		}

		public string getLog() {
			var adapter = Logger.defaultAdapter as HistoryLogAdapter;
			// This returns an empty string if the default adapter is no longer a history adapter.
			return adapter == null ? string.Empty : adapter.getHistory();
		}

		private NotificationController _notificationController;
		public NotificationController notificationController {
			get { return _notificationController; }
		}

		public bool isProduction {
			get { return buildConfig == BuildConfig.CFG_APP_STORE || buildConfig == BuildConfig.CFG_RELEASE; }
		}

		public bool isAdHoc {
			get { return buildConfig == BuildConfig.CFG_AD_HOC; }
		}

		public bool isDevMode {
			get { return buildConfig == BuildConfig.CFG_DEV || buildConfig == BuildConfig.CFG_PROFILING; }
		}

		public bool isDebugMode {
			get { return buildConfig == BuildConfig.CFG_DEV || buildConfig == BuildConfig.CFG_DEBUG || buildConfig == BuildConfig.CFG_PROFILING; }
		}
		public void dispatchPlayPhoneIconStateChanged(bool showPlayPhoneButton) {
			if (showPlayPhoneButton) {
				EventUtil.dispatch(showPlayPhoneIcon);
			} else {
				EventUtil.dispatch(hidePlayPhoneIcon);
			}
		}
	}
}

/*
 * Defines the shared platform object. A static constructor picks the Android, Mac or Windows
 * subclass from the running OS, stores it in instance and initializes it. Initialization sets the
 * device type first, then the defaults, then lets the subclass's configure overwrite them, and
 * finally logs the result. Subclasses supply device type, size and name, plus optional URL, exit
 * and alert behavior, through protected hooks that public methods wrap after logging. Static
 * events carry app lifecycle, push notification and device token signals, which the dispatch
 * methods raise.
 */
using System;
using System.Linq;
using RallaTo.Common.Logging;
using Microsoft.Xna.Framework;
using RallaTo.Common.Utils;
using RallaTo.Platforms.Android;

namespace RallaTo.Platforms
{
    public abstract class AppPlatform
    {
		protected static readonly Logger logger = Logger.create<AppPlatform>();
		
        /// <summary>
        /// When non-empty, getDeviceModel returns this value instead of asking the subclass.
        /// </summary>
        public static string devDeviceModel = string.Empty;

        public static event Action appClosingEvent;

        public static event Action enterBackgroundEvent;

        public static event Action enterForegroundEvent;

        public static event Action appActivateEvent;

        public static event Action appDeactivateEvent;
		
        public static event Action<object> pushNotificationEvent;
		
        public static event Action<string> deviceTokenEvent;

        public DeviceType deviceType { get; private set; }
        public string assetPath { get; protected set; }
        public bool premultipliedAlpha { get; protected set; }
        public string langId { get; protected set; }
        public bool isDesktop { get; protected set; }
        public string osVersion { get; protected set; }
        public decimal osVersionNum { get; protected set; }
        public string deviceUid { get; protected set; }
        public string name { get; protected set; }
        public string textureExt { get; protected set; }

        /// <summary>
        /// Assigned once in the static constructor; macOS is checked before the Windows fallback,
        /// so any OS that is neither Android nor macOS gets WindowsPlatform.
        /// </summary>
        public static readonly AppPlatform instance;

        static AppPlatform()
        {
			instance = OperatingSystem.IsAndroid() ? new AndroidPlatform() : OperatingSystem.IsMacOS() ? new Mac.MacPlatform() : new Windows.WindowsPlatform();
			instance.initialize();
        }

        protected AppPlatform()
        {
		}

        private void initialize()
        {
            // Runs before configure and before the size logging, because
            // WindowsPlatform.getDeviceSize reads deviceType.
            setDeviceType(getDeviceType());

            // Defaults are applied before configure, so each subclass only sets the values that
            // differ.
            assetPath = ".";
            premultipliedAlpha = false;
            langId = "en";
            isDesktop = false;
            osVersion = "unknown";
            osVersionNum = 0;
            deviceUid = string.Empty;
            name = "undefined";
            textureExt = ".png";
            configure();
			
            logger.infoFormat("os: {0}", osVersion);
            logger.infoFormat("lang: {0}", langId);
			// Reading deviceSize and highDefTextures calls the subclass size lookup while the
			// instance is still being constructed.
			logger.infoFormat("deviseSize: {0}", deviceSize);
			logger.infoFormat("highDef: {0}", highDefTextures);
        }

        public abstract string getDeviceName();
        protected abstract DeviceType getDeviceType();
        protected abstract Point getDeviceSize();
        protected abstract void configure();

        public void setDeviceType(DeviceType value)
        {
            deviceType = value;
        }

        public virtual bool canOpenNativeUrl(string url)
        {
            return false;
        }

        public void openUrl(string url)
        {
            logger.infoFormat("openUrl: {0}", url);

            openUrlImpl(url);
        }

        protected virtual void openUrlImpl(string url)
        {
        }

        public virtual void exit()
        {
            logger.info("exit");

            exitImpl();
        }

        protected virtual void exitImpl()
        {
        }

        protected virtual bool getHighDefTextures()
        {
            var deviceSize = getDeviceSize();
            // High-definition textures are chosen when the shorter side is at least 1000 pixels:
            // 768x1024 gives false, 1536x2048 gives true.
            return Math.Min(deviceSize.X, deviceSize.Y) >= 1000;
        }
		
        public virtual void showDebugAlert(string title, string message, bool okButton)
        {
            logger.infoFormat("{0}: {1}", title, message);
        }

        public string getDeviceModel()
        {
            if (!string.IsNullOrEmpty(devDeviceModel))
                return devDeviceModel;

            return getDeviceNameImpl();
        }
		
        /// <summary>
        /// The base returns "undefined"; getDeviceModel falls back to this method, not to
        /// getDeviceName.
        /// </summary>
        protected virtual string getDeviceNameImpl()
        {
            return "undefined";
        }
		
        public Point deviceSize
        {
            // Recomputed on every access, not cached.
            get { return getDeviceSize(); }
        }
		
        public bool highDefTextures
        {
            get { return getHighDefTextures(); }
        }

		
        #region events dispatch
		
		public static void dispatchAppClosing()
		{
			logger.info("appClosingEvent");
			EventUtil.dispatch(appClosingEvent);
		}

		public static void dispatchEnterBackground()
		{
			// Logged both before and after, so the log shows whether the background handlers
			// finished.
			logger.info("enterBackgroundEvent started");
			EventUtil.dispatch(enterBackgroundEvent);
			logger.info("enterBackgroundEvent completed");
		}

		public static void dispatchEnterForeground()
		{
			logger.info("enterForegroundEvent");
			EventUtil.dispatch(enterForegroundEvent);
		}

		public static void dispatchAppActivate()
		{
			logger.info("appActivateEvent");
			EventUtil.dispatch(appActivateEvent);
		}

		public static void dispatchAppDeactivate()
		{
			logger.info("appDeactivateEvent");
			EventUtil.dispatch(appDeactivateEvent);
		}
		
		public static void dispatchPushNotification(object data)
		{
			logger.infoFormat("dispatchPushNotification: {0}", data);
			EventUtil.dispatch(pushNotificationEvent, data);
		}
		
		public static void dispatchDeviceToken(string token)
		{
			logger.infoFormat("dispatchDeviceToken: {0}", token);
			EventUtil.dispatch(deviceTokenEvent, token);
		}
		
        #endregion

        public virtual void registerForRemoteNotifications()
        {
            logger.info("registerForRemoteNotifications");
        }
    }
}

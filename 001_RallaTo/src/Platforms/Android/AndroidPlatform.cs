/*
 * Supplies the Android-specific values and actions behind AppPlatform. configure fills the name,
 * OS version, language and device id from the Android build info and the running activity. The
 * overrides map exit, URL opening, alerts and screen size onto that activity. The static
 * properties give other code direct access to the activity, the XNA game view and the SDK level.
 * Every activity-based member reads Game.Activity, so it has to be set before AppPlatform's static
 * constructor first runs.
 */
using System;
using System.Text;
using Android.App;
using Android.OS;
using Android.Content;
using Android.Net;
using Android.Widget;
using RallaTo.Common.Logging;
using RallaTo.Display;
using AndroidProvider = Android.Provider;
using Android.Views;
using Microsoft.Xna.Framework;
using Environment = System.Environment;

namespace RallaTo.Platforms.Android
{
    public class AndroidPlatform : AppPlatform
    {
        /// <summary>
        /// When both are nonzero, these replace the size read from the default display; if either
        /// is still zero, getDeviceSize falls back to that display.
        /// </summary>
        public static int screenWidth;
        public static int screenHeight;
        

        private AlertDialog _currentAlert;


        public AndroidPlatform()
        {
            
        }

        protected override void configure()
        {
            name = "android";
			osVersion = global::Android.OS.Build.VERSION.Sdk;
            // Numeric SDK level, kept alongside the string form stored in osVersion.
            osVersionNum = androidSdkNum;
            assetPath = string.Empty;
            langId = mainActivity.Resources.Configuration.Locale.Language;
			// Android's per-device secure id, stored as deviceUid.
			deviceUid = AndroidProvider.Settings.Secure.GetString(mainActivity.ApplicationContext.ContentResolver, AndroidProvider.Settings.Secure.AndroidId);
			
        }

        protected override void exitImpl()
        {
            mainActivity.Finish();
        }

        protected override DeviceType getDeviceType()
        {
            // Android reports the IPHONE4 layout, so appSize here is 640x960 in portrait.
            return DeviceType.IPHONE4;
        }

        protected override Point getDeviceSize()
        {
			if (screenWidth == 0 || screenHeight == 0)
			{
				var display = mainActivity.WindowManager.DefaultDisplay;
				return new Point(display.Width, display.Height);
			}
			
			var size = new Point(screenWidth, screenHeight);
			return size;
        }
		
        public override string getDeviceName()
        {
            return string.Format("{0} {1}", global::Android.OS.Build.Manufacturer, global::Android.OS.Build.Model);
        }

        protected override void openUrlImpl(string url)
        {
            try
            {
                var intent = new Intent(Intent.ActionView, global::Android.Net.Uri.Parse(url));
                // NewTask is needed because the intent is started from the application context
                // rather than from an activity.
                intent.AddFlags(ActivityFlags.NewTask);
                mainActivity.ApplicationContext.StartActivity(intent);
            }
			catch (ActivityNotFoundException ex)
			{
                logger.error(ex.Message);
				showDebugAlert("Error", "Can't find browser", true);
			}
        }

        public override void showDebugAlert(string title, string message, bool okButton)
        {
            // Only one alert is tracked at a time, so the earlier one is hidden before the new one
            // is built.
            if (_currentAlert != null)
			{
                _currentAlert.Hide();
				_currentAlert = null;
			}
			
			var builder = new AlertDialog.Builder(mainActivity);
			if (okButton)
			{
				// The empty handler is enough, because clicking a dialog button closes the dialog.
				builder.SetPositiveButton("Ok", delegate {
				});
			}

			builder.SetTitle(title);
			builder.SetMessage(message);
			_currentAlert = builder.Show();
        }

        #region shorted properties

        public static bool isEmulator
        {
            // Compares the lowercased build brand with "generic".
            get { return global::Android.OS.Build.Brand.ToLower() == "generic"; }
        }

        public static View gameView
        {
            get
            {
                return (View)Stage.xnaGame.Services.GetService(typeof(View));
            }
        }

        public static Activity mainActivity
        {
			get
			{
				return Game.Activity;
			}
        }

        public static IBaseActivity baseActivity
        {
			get
			{
				// Throws InvalidCastException if the activity does not implement IBaseActivity.
				return (IBaseActivity)Game.Activity;
			}
        }

        public static int androidSdkNum
        {
            get { return (int)global::Android.OS.Build.VERSION.SdkInt; }
        }

        #endregion
    }
}

/*
 * Base Android game activity that calls the base callback first and then relays lifecycle changes
 * to C# events and to the app-wide AppPlatform notifications. Start reports foreground then
 * activation, and stop reports deactivation then background, each before its own event fires.
 * Activity results reach subscribers through onActivityResult, and setViewOptions runs on create
 * and whenever the window regains focus.
 */
using System;
using RallaTo.Common.Utils;
using Android.App;
using Android.Content;
using Microsoft.Xna.Framework;

namespace RallaTo.Platforms.Android
{
	public class AndroidActivityBase: Microsoft.Xna.Framework.AndroidGameActivity, IBaseActivity
	{
		public event Action onResumeEvent;
		public event Action onPauseEvent;
		public event Action onStartEvent;
		public event Action onStopEvent;
		public event Action<int, Result, Intent> onActivityResult;

		
		public AndroidActivityBase()
		{
		}

		protected override void OnCreate(global::Android.OS.Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);
			setViewOptions();
		}

		protected override void OnPause()
		{
			base.OnPause();
			EventUtil.dispatch(onPauseEvent);
		}

		protected override void OnResume()
		{
			base.OnResume();
			EventUtil.dispatch(onResumeEvent);
		}

		protected override void OnStart()
		{
			base.OnStart();
			AppPlatform.dispatchEnterForeground();
			AppPlatform.dispatchAppActivate();

			EventUtil.dispatch(onStartEvent);
		}

		protected override void OnStop()
		{
			base.OnStop();
			AppPlatform.dispatchAppDeactivate();
			AppPlatform.dispatchEnterBackground();
			
			EventUtil.dispatch(onStopEvent);
		}

		public override void OnWindowFocusChanged(bool hasFocus)
		{
			base.OnWindowFocusChanged(hasFocus);
			if (hasFocus)
			{
				setViewOptions();
			}
		}

		protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
		{
			base.OnActivityResult(requestCode, resultCode, data);

			// The delegate is copied to a local before the null check, so an unsubscribe on
			// another thread cannot null it between the check and the call.
			var onActivityResult = this.onActivityResult;
			if (onActivityResult != null)
			{
				onActivityResult(requestCode, resultCode, data);
			}
		}

		public void startActivityForResult(Intent intent, int requestCode)
		{
			StartActivityForResult(intent, requestCode);
		}

		/// <summary>
		/// Empty hook that overrides fill in. It runs after base creation and again on every focus
		/// gain, so an override must tolerate repeated calls.
		/// </summary>
		protected virtual void setViewOptions()
		{
		}
	}
}

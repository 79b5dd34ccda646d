/*
 * An Android activity contract exposing lifecycle events, a result event carrying the request
 * code, Result and Intent, and startActivityForResult.
 */
using System;
using Android.App;
using Android.Content;

namespace RallaTo.Platforms.Android
{
    public interface IBaseActivity
    {
        event Action onResumeEvent;

        event Action onPauseEvent;

        event Action onStartEvent;

        event Action onStopEvent;

        event Action<int, Result, Intent> onActivityResult;

        void startActivityForResult(Intent intent, int requestCode);
    }
}

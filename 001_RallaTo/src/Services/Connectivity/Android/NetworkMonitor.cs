/*
 * Watches network changes on Android and reports them to game code. The receiver is registered
 * through attributes for Wi-Fi state and connectivity change broadcasts. Each broadcast queues a
 * stage event, which reads the current connection state and raises onNetworkStatusChange.
 */
using Android.App;
using Android.Content;
using Android.Net;
using RallaTo.Display;
using RallaTo.Common.Utils;
using System;

namespace RallaTo.Services.Connectivity.Android
{
	[BroadcastReceiver]
	[IntentFilter(new string[]{"android.net.wifi.WIFI_STATE_CHANGED"})]
	[IntentFilter(new string[]{"android.net.conn.CONNECTIVITY_CHANGE"})]
	class NetworkChangeReceiver: BroadcastReceiver
	{
		public override void OnReceive(Context context, Intent intent)
		{
			// The status is read when the queued event runs, not when the broadcast arrives.
			Stage.addEvent(() => NetworkStatus.dispatchNetworkStatusChange(context));
		}
	}

	public class NetworkStatus
	{
		public const int TYPE_WIFI = 1;
		public const int TYPE_MOBILE = 2;
		public const int TYPE_NOT_CONNECTED = 0;

		public struct ConnectionStatus
		{
			public bool isConnected;
		}

		public static event Action<ConnectionStatus> onNetworkStatusChange;

		public static ConnectionStatus getConnectivityStatus(Context context)
		{
			var cm = (ConnectivityManager)context.GetSystemService(Context.ConnectivityService);
			var activeNetInfo = cm.ActiveNetworkInfo;
			var status = new ConnectionStatus();
			status.isConnected = false;
			// Connected only when an active network exists and reports itself connected; no active
			// network counts as disconnected.
			if (activeNetInfo != null && activeNetInfo.IsConnected)
			{
				status.isConnected = true;
			}
			return status;
		}

		internal static void dispatchNetworkStatusChange(Context context)
		{
			onNetworkStatusChange.dispatch(getConnectivityStatus(context));
		}
	}
}

// Stands in for the promo-bonus server that CampaignService claims the install bonus from: one bonus per device and game.
using System.Collections.Generic;
using System.Net;

namespace Stubs.Servers
{
	public class PromoServer : LoopbackServer
	{
		/// <summary>Claims granted so far, as "game_id/uid".</summary>
		public readonly HashSet<string> granted = new HashSet<string>();

		protected override string handle(HttpListenerRequest request, string body, ref int status)
		{
			string uid = request.QueryString["uid"];
			string gameId = request.QueryString["game_id"];
			if (request.HttpMethod != "GET" || request.Url.AbsolutePath != "/google_play_ads/add_bonus")
			{
				status = 404;
				return "unknown request";
			}
			if (uid == null || string.IsNullOrEmpty(gameId))
			{
				status = 400;
				return "uid and game_id required";
			}
			return granted.Add(gameId + "/" + uid) ? "ok" : "already granted";
		}
	}
}

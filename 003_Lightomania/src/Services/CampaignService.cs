/*
 * Claims a one-time promotional bonus for this device. initialize sends a request only while no
 * record is stored under DATA_ID, and the response handler stores one only when the server answers
 * ok, so a failed or rejected claim is retried on the next initialize.
 */
using System;

using RallaTo.Common.Logging;
using RallaTo.Platforms;

using Lightomania.Utils;

using RestSharp;

namespace Lightomania.Services
{
    public class CampaignService : Abstracts.AppContext
    {
        private static readonly Logger _logger = Logger.create<CampaignService>();

        // ----------------------------------
        //  ID

        /// <summary>
        /// Environment variable holding the promo server's address; while it is unset no claim is sent.
        /// </summary>
        public const String SERVER_URL_VARIABLE = "LIGHTOMANIA_PROMO_URL";

        /// <summary>
        /// Persistence key whose presence marks the bonus as already claimed.
        /// </summary>
        public const String DATA_ID = "Lightomania.Services.CampaignService";


        public CampaignService()
        {
        }

        public void initialize()
        {
            if (!PersistenceProvider.instance.dataExists(DATA_ID))
            {
                sendRequest();
            }
        }


        private void sendRequest()
        {
            String serverUrl = Environment.GetEnvironmentVariable(SERVER_URL_VARIABLE);
            if (String.IsNullOrEmpty(serverUrl)) return;

            // The request carries the device uid and the app bundle id and is resolved against the
            // server address read above.
            RestRequest request = new RestRequest("google_play_ads/add_bonus");
            request.AddParameter("uid", AppPlatform.instance.deviceUid);
            request.AddParameter("game_id", app.gameConfig.appBundleId);

            WebRequestCommand command = new WebRequestCommand(serverUrl, request);
            _logger.info("Sending request");
            _logger.info(command.getUrl());
            command.onSuccess(onResponse).execute();
        }

        private void onResponse(WebRequestCommand command)
        {
            String response = command.response.Content ?? string.Empty;
            // Quotes are stripped and case is folded before the check, so a body such as "OK"
            // wrapped in JSON quotes still counts as ok; a null body becomes empty and is logged
            // as an error.
            String responseFlat = response.Replace("\"", string.Empty).Replace("'", string.Empty).ToLower();
            if (responseFlat == "ok")
            {
                PersistenceProvider.instance.writeData(DATA_ID, response);
                _logger.info(command.response.Content);
            }
            else
            {
                _logger.error(command.response.Content);
            }
        }
    }
}

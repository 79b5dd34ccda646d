/*
 * Holds push notification credentials and entry points for platform code to override. The shared
 * instance is built during static initialization of the type, and its constructor copies either
 * the production or the dev set of three keys from the config according to app.isProduction. The
 * two public methods only forward to virtual Impl methods whose base versions are empty.
 */
using RallaTo.Common.Logging;

using Lightomania.Data;

using System;

namespace Lightomania.Services
{
    public class PushNotificationsService : Abstracts.AppContext
    {
        protected static Logger logger = Logger.create<PushNotificationsService>();

        /// <summary>
        /// Created once with the type's static fields, so the credential choice reflects
        /// app.isProduction at that moment.
        /// </summary>
        public static readonly PushNotificationsService instance = new PushNotificationsService();

        // ------------------------------------------
        //  Security data

        public string parseAppId;

        public string restApiKey;

        public string netKey;

        public PushNotificationsService()
        {
            if (app.isProduction)
            {
                parseAppId = gameConfig.parseAppId;
                restApiKey = gameConfig.parseRestApiKey;
                netKey = gameConfig.parseNetKey;
            }
            else
            {
                parseAppId = gameConfig.parseAppIdDev;
                restApiKey = gameConfig.parseRestApiKeyDev;
                netKey = gameConfig.parseNetKeyDev;
            }
        }


        public void subscribeForRemoteNotifications(String deviceToken)
        {
            subscribeForRemoteNotificationsImpl(deviceToken);
        }

        protected virtual void subscribeForRemoteNotificationsImpl(String deviceToken)
        {
            // override in platform sdks
        }


        public void processRemoteNotification(object userInfo)
        {
            processRemoteNotificationImpl(userInfo);
        }

        protected virtual void processRemoteNotificationImpl(object userInfo)
        {
            // override in platform sdks
        }
    }
}

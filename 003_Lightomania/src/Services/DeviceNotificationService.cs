/*
 * Keeps five local reminders queued ahead of the user's last visit: initialize and every
 * backgrounding or activation clear all notifications and schedule new ones 1, 3, 7, 14 and 28
 * days from now.
 */
using RallaTo.Common.Utils;
using RallaTo.Platforms;
using RallaTo.Services.LocalNotifications;

using System;

namespace Lightomania.Services
{
    public class DeviceNotificationService : Abstracts.AppContext
    {
        public DeviceNotificationService()
        {
        }

        public void initialize()
        {
            AppPlatform.enterBackgroundEvent += reset;
            AppPlatform.appActivateEvent += reset;

            reset();
        }

        private void reset()
        {
            LocalNotificationApi.removeAll();
            // Ids 1 to 5 each get a message picked independently at random, so two reminders can
            // carry the same text.
            LocalNotificationApi.schedule(1, ArrayUtil.getRandomItem(messages.localNotifications), DateTime.Now.AddDays(1));
            LocalNotificationApi.schedule(2, ArrayUtil.getRandomItem(messages.localNotifications), DateTime.Now.AddDays(3));
            LocalNotificationApi.schedule(3, ArrayUtil.getRandomItem(messages.localNotifications), DateTime.Now.AddDays(7));
            LocalNotificationApi.schedule(4, ArrayUtil.getRandomItem(messages.localNotifications), DateTime.Now.AddDays(14));
            LocalNotificationApi.schedule(5, ArrayUtil.getRandomItem(messages.localNotifications), DateTime.Now.AddDays(28));
           
        }

    }
}

/*
 * Schedules local notifications by integer id with text, a date and a badge number, and removes
 * them by id or all at once.
 */
using System;

namespace RallaTo.Services.LocalNotifications
{
    public interface ILocalNotificationApi
    {
        void schedule(int id, string text, DateTime date, int badgeNum);

        void remove(int id);

        void removeAll();
    }
}

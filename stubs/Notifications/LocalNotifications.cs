// Stand-in for the device's local notification service: a scheduled notification is printed, and
// kept so the host can see what is pending.
using System.Collections.Generic;

namespace Notifications
{
    public static class LocalNotifications
    {
        /// <summary>Pending notifications: seconds from scheduling, and text.</summary>
        public static readonly List<KeyValuePair<int, string>> Pending = new List<KeyValuePair<int, string>>();

        public static void Schedule(int delaySec, string text)
        {
            Pending.Add(new KeyValuePair<int, string>(delaySec, text));
            StandIn.Engine.Trace("notification", "scheduled in " + delaySec + " s: " + text);
        }
    }
}

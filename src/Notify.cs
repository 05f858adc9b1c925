using Crystal;
using Notifications;

/// <summary>
/// Local notifications, sent only while the player has them on.
/// </summary>
public static class Notify
{
	public static void Schedule(int delaySec, string locKey)
	{
		if (Settings.GetNotify())
			LocalNotifications.Schedule(delaySec, Loc.Get(locKey));
	}
}

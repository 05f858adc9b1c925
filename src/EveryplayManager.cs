/// <summary>
/// Gameplay recording through the recording service: whether this device can record, and the
/// player's choice, kept between sessions.
/// </summary>
public static class EveryplayManager
{
	private const string KeyRecord = "ffc88000";

	public static bool IsRecSupported()
	{
		return Everyplay.IsRecordingSupported();
	}

	public static bool Record
	{
		get { return Settings.Load(KeyRecord, 0) == 1; }
		set { Settings.Save(KeyRecord, value ? 1 : 0); }
	}
}

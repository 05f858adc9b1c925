// Stand-in for the Everyplay gameplay recording plug-in: this machine has no recorder unless the host
// says it has one.
public static class Everyplay
{
    /// <summary>Whether the device has a recorder (host only; none by default).</summary>
    public static bool RecorderPresent;

    public static bool IsRecordingSupported() { return RecorderPresent; }
}

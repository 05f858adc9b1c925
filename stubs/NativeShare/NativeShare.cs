// Stand-in for the native share sheet plug-in: what would be shared is printed.
public static class NativeShare
{
    public static void Share(string body, string filePath, string mimeType, string url, string subject)
    {
        StandIn.Engine.Trace("share", string.Format("\"{0}\" {1}{2} {3}{4}", subject, body, url,
            filePath, mimeType == null ? string.Empty : " (" + mimeType + ")"));
    }
}

using UnityEngine;

public static class Giphy
{
	public static bool IsUploading { get { throw new System.NotImplementedException("issue 7"); } }
	public static string Link { get { throw new System.NotImplementedException("issue 7"); } }
	public static float Progress { get { throw new System.NotImplementedException("issue 7"); } }
	public static void Stop() { throw new System.NotImplementedException("issue 7"); }
	public static System.Collections.IEnumerator Upload(string filePath, string mimeType, string tags, System.Action<string> onComplete) { throw new System.NotImplementedException("issue 7"); }
}

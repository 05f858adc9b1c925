using UnityEngine;

public static class NativeShare
{
	public static void Share(string body, string filePath, string mimeType, string url, string subject) { throw new System.NotImplementedException("issue 7"); }
}

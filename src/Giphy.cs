using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using Crystal;
using UnityEngine.Networking;

/// <summary>
/// Uploads a GIF to the GIF hosting service and keeps the link to its page.
/// </summary>
public static class Giphy
{
	/// <summary>
	/// The upload service's address.
	/// </summary>
	public static string UploadUrl;

	private static UnityWebRequest Req;

	public static bool IsUploading { get; private set; }
	public static string Link { get; private set; }
	public static float Progress { get; private set; }

	/// <summary>
	/// Posts the file with its tags; on success the page link is kept and handed on.
	/// </summary>
	public static IEnumerator Upload(string filePath, string mimeType, string tags, Action<string> onComplete)
	{
		IsUploading = true;
		Progress = 0f;
		Link = null;
		List<IMultipartFormSection> form = new List<IMultipartFormSection>
		{
			new MultipartFormFileSection("file", File.ReadAllBytes(filePath), Path.GetFileName(filePath), mimeType),
			new MultipartFormDataSection("tags", tags)
		};
		UnityWebRequest req = Req = UnityWebRequest.Post(UploadUrl, form);
		UnityWebRequestAsyncOperation op = req.SendWebRequest();
		while (!op.isDone)
		{
			Progress = req.uploadProgress;
			yield return null;
		}

		if (req == Req)
		{
			if (req.isNetworkError || req.isHttpError)
			{
				LogWrap.LogError("GIF upload failed: " + req.error);
			}
			else
			{
				using (JsonDocument doc = JsonDocument.Parse(req.downloadHandler.text))
					Link = doc.RootElement.GetProperty("data").GetProperty("url").GetString();
				Progress = 1f;
				onComplete(Link);
			}
			Req = null;
			IsUploading = false;
		}
		req.Dispose();
	}

	/// <summary>
	/// Abandons an upload and forgets the link.
	/// </summary>
	public static void Stop()
	{
		if (Req != null)
			Req.Abort();
		Req = null;
		IsUploading = false;
		Link = null;
	}
}

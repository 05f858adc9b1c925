using System.IO;
using UnityEngine;

namespace Crystal
{
/// <summary>
/// Base of the capture components: reads the screen and saves textures as PNG files.
/// </summary>
public class Capture : MonoBehaviour
{
	/// <summary>
	/// File name shared by every capture, without folder or extension.
	/// </summary>
	public static string Filename = "Capture";

	public bool IsCapturing { get; protected set; }

	protected virtual void Awake()
	{
	}

	/// <summary>
	/// persistentDataPath/Filename, without an extension.
	/// </summary>
	protected string GetSavePath()
	{
		return Application.persistentDataPath + Path.DirectorySeparatorChar + Filename;
	}

	protected Texture2D GetScreen()
	{
		return ScreenCapture.CaptureScreenshotAsTexture();
	}

	/// <summary>
	/// Writes Filename + idx + .png.
	/// </summary>
	public void SaveToPng(Texture2D tex, int idx)
	{
		if (tex == null)
		{
			LogWrap.LogError("No texture to save on " + name);
			return;
		}

		Directory.CreateDirectory(Application.persistentDataPath);
		string path = Util.WriteBinaryFile(tex.EncodeToPNG(), GetSavePath() + idx + ".png");
		if (path != null)
			LogWrap.Log(LogCat.Capture, "Saved captured image to " + path);
	}
}
}

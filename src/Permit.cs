using Plugins.Android.PermissionPlease;
using UnityEngine;

/// <summary>
/// Device permissions: Android asks the user through the PermissionPlease plug-in and the answer
/// comes back through EventManager.OnPermit.
/// </summary>
public static class Permit
{
	/// <summary>
	/// Whether the device asks before the game may use the microphone.
	/// </summary>
	public static bool IsRequired() { return Application.platform == RuntimePlatform.Android; }

	/// <summary>
	/// Whether the user granted the microphone in this session.
	/// </summary>
	public static bool RecordAudio { get; private set; }

	/// <summary>
	/// Asks the user for the permission; OnPermit fires with the answer.
	/// </summary>
	public static void Request(Permission p)
	{
		var perm = (PermissionPlease.AndroidPermission)System.Enum.Parse(typeof(PermissionPlease.AndroidPermission), p.ToString());
		PermissionPlease.GrantPermission(perm, granted => {
			if (p == Permission.RECORD_AUDIO)
				RecordAudio = granted;
			EventManager.FirePermit(new PermitEventArgs(p, granted));
		});
	}
}

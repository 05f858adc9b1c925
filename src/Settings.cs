using UnityEngine;

public static class Settings
{
	public static bool Amazon { get { throw new System.NotImplementedException("issue 4"); } }
	public static bool Xiaomi { get { throw new System.NotImplementedException("issue 4"); } }
	public static string VersionStr { get { throw new System.NotImplementedException("issue 4"); } }
	public static GameMode Mode { get { throw new System.NotImplementedException("issue 4"); } }
	public static System.DateTime StartupTime { get { throw new System.NotImplementedException("issue 4"); } }
	public static void Init() { throw new System.NotImplementedException("issue 4"); }
	public static bool IsServerTime() { throw new System.NotImplementedException("issue 4"); }
	public static bool GetHighDetail() { throw new System.NotImplementedException("issue 4"); }
	public static void SetHighDetail(bool high) { throw new System.NotImplementedException("issue 4"); }
	public static bool GetMuteMusic() { throw new System.NotImplementedException("issue 4"); }
	public static void SetMuteMusic(bool mute) { throw new System.NotImplementedException("issue 4"); }
	public static bool GetMuteSfx() { throw new System.NotImplementedException("issue 4"); }
	public static void SetMuteSfx(bool mute) { throw new System.NotImplementedException("issue 4"); }
	public static bool GetNotify() { throw new System.NotImplementedException("issue 4"); }
	public static void SetNotify(bool enable) { throw new System.NotImplementedException("issue 4"); }
}

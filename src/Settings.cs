using System;
using Crystal;
using UnityEngine;

/// <summary>
/// The player's settings, persisted encrypted in PlayerPrefs, and the game's boot.
/// </summary>
public static class Settings
{
	private const string KeyMode = "ffc20000";
	private const string KeyHighDetail = "ffc20010";
	private const string KeyMuteMusic = "ffc20020";
	private const string KeyMuteSfx = "ffc20030";
	private const string KeyNotify = "ffc20040";

	/// <summary>
	/// The time server's address; without one the device's clock is used.
	/// </summary>
	public static string TimeServerAddr;

	private static DateTime ServerStartup;
	private static bool ServerTimeFetched;
	private static DateTime DeviceStartup = DateTime.UtcNow;

	/// <summary>
	/// Store build flags, off in this build.
	/// </summary>
	public static bool Amazon { get; private set; }
	public static bool Xiaomi { get; private set; }

	public static string VersionStr { get { return "v" + Application.version; } }

	public static GameMode Mode { get { return (GameMode)Load(KeyMode, (int)GameMode.Endless); } }

	/// <summary>
	/// UTC time at startup: from the time server once fetched, from the device until then.
	/// </summary>
	public static DateTime StartupTime { get { return ServerTimeFetched ? ServerStartup : DeviceStartup; } }

	/// <summary>
	/// Loads the settings, readies the audio bank and the game's state, applies the mute settings
	/// and fetches the server time.
	/// </summary>
	public static void Init()
	{
		AudioBank.Init();
		AudioWrap.MuteMusic = GetMuteMusic();
		AudioWrap.MuteSfx = GetMuteSfx();
		EventManager.OnMode -= OnMode;
		EventManager.OnMode += OnMode;
		Coins.Init();
		Shields.Init();
		Stats.Init();
		Revive.Init();
		QuestTracker.Init();
		Challenge.Init();

		DeviceStartup = DateTime.UtcNow.AddSeconds(-Time.realtimeSinceStartup);
		ServerTimeFetched = false;
		if (!string.IsNullOrEmpty(TimeServerAddr))
		{
			float requested = Time.realtimeSinceStartup;
			ServerTime.Get(time => SetServerTime(time, requested), TimeServerAddr);
		}
	}

	private static void SetServerTime(DateTime time, float requested)
	{
		if (ServerTime.IsValid(time))
		{
			ServerStartup = time.AddSeconds(-requested);
			ServerTimeFetched = true;
		}
	}

	public static bool IsServerTime()
	{
		return ServerTimeFetched;
	}

	private static void OnMode(ModeEventArgs e)
	{
		Save(KeyMode, (int)e.Mode);
	}

	public static bool GetHighDetail()
	{
		return Load(KeyHighDetail, 1) != 0;
	}

	public static void SetHighDetail(bool high)
	{
		Save(KeyHighDetail, high ? 1 : 0);
		EventManager.FireDetail(new DetailEventArgs(high));
	}

	public static bool GetMuteMusic()
	{
		return Load(KeyMuteMusic, 0) != 0;
	}

	public static void SetMuteMusic(bool mute)
	{
		Save(KeyMuteMusic, mute ? 1 : 0);
		AudioWrap.MuteMusic = mute;
		EventManager.FireMute(new MuteEventArgs(AudCat.Music, mute));
	}

	public static bool GetMuteSfx()
	{
		return Load(KeyMuteSfx, 0) != 0;
	}

	public static void SetMuteSfx(bool mute)
	{
		Save(KeyMuteSfx, mute ? 1 : 0);
		AudioWrap.MuteSfx = mute;
		EventManager.FireMute(new MuteEventArgs(AudCat.Sfx, mute));
	}

	public static bool GetNotify()
	{
		return Load(KeyNotify, 1) != 0;
	}

	public static void SetNotify(bool enable)
	{
		Save(KeyNotify, enable ? 1 : 0);
		EventManager.FireNotify(new NotifyEventArgs(enable));
	}

	/// <summary>
	/// An encrypted int under a key, or the default when the key is missing.
	/// </summary>
	public static int Load(string key, int defaultValue)
	{
		return PlayerPrefs.HasKey(key) ? Crypto.DecryptInt32(PlayerPrefs.GetString(key)) : defaultValue;
	}

	public static void Save(string key, int value)
	{
		PlayerPrefs.SetString(key, Crypto.EncryptInt32(value));
	}
}

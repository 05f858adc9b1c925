/*
 * Maps resource enums to paths relative to Resources, checks IDs and preloads prefabs. Each Get
 * overload prefixes a folder to the enum member's name, and themed variants append the theme name
 * to that path. Each IsValid overload rejects its enum's Default member and logs it, adding the
 * object's hierarchy path when one is given. Preload keeps chunk and obstacle prefabs referenced
 * in a static list until Unload clears the list and asks Unity to free unused assets.
 */
using Crystal;
using System;
using System.Collections.Generic;
using UnityEngine;

public static class ResourceNames
{
	// Paths for editor access
	public const string ChunksFolder = "Assets/Obstacles/Resources/Chunks/";
	public const string ObstaclesFolder = "Assets/Obstacles/Resources/Obstacles/";
	public const string PickupsFolder = "Assets/Obstacles/Resources/Pickups/";
	public const string PropsFolder = "Assets/Obstacles/Resources/Props/";

	// Cache for preloading
	private static List<GameObject> Cache = new List<GameObject>();

	// Avatars
	public static string GetAudio(AvatarRsc rsc) { return "Avatars/AudioPacks/" + rsc; }
	public static string GetDef(AvatarRsc rsc) { return "Avatars/Definitions/" + rsc; }
	public static string GetModel(AvatarRsc rsc) { return "Avatars/Models/" + rsc; }

	// Gameplay resources
	public static string Get(ChunkRsc rsc) { return "Chunks/" + rsc; }
	public static string Get(ControllerRsc rsc) { return "Avatars/Controllers/" + rsc; }
	public static string Get(ObstacleRsc rsc) { return "Obstacles/" + rsc; }
	/// <summary>
	/// Enum concatenation uses the member name, so PickupRsc.Coin gives "Pickups/Coin".
	/// </summary>
	public static string Get(PickupRsc rsc) { return "Pickups/" + rsc; }
	public static string Get(PropRsc rsc) { return "Props/" + rsc; }

	/// <summary>
	/// Verify validity of resource ID and log message if it is not.
	/// </summary>
	public static bool IsValid(ChunkRsc rsc, GameObject obj = null)
	{
		// Only Default is rejected, and every other member counts as valid.
		bool valid = false;

		if (rsc == ChunkRsc.Default)
		{
			LogError(rsc.ToString(), obj);
		}
		else
		{
			valid = true;
		}

		return valid;
	}

	public static bool IsValid(ControllerRsc rsc, GameObject obj = null)
	{
		bool valid = false;

		if (rsc == ControllerRsc.Default)
		{
			LogError(rsc.ToString(), obj);
		}
		else
		{
			valid = true;
		}

		return valid;
	}

	public static bool IsValid(ObstacleRsc rsc, GameObject obj = null)
	{
		bool valid = false;

		if (rsc == ObstacleRsc.Default)
		{
			LogError(rsc.ToString(), obj);
		}
		else
		{
			valid = true;
		}

		return valid;
	}

	public static bool IsValid(PickupRsc rsc, GameObject obj = null)
	{
		bool valid = false;

		if (rsc == PickupRsc.Default)
		{
			LogError(rsc.ToString(), obj);
		}
		else
		{
			valid = true;
		}

		return valid;
	}

	public static bool IsValid(PropRsc rsc, GameObject obj = null)
	{
		bool valid = false;

		if (rsc == PropRsc.Default)
		{
			LogError(rsc.ToString(), obj);
		}
		else
		{
			valid = true;
		}

		return valid;
	}

	private static void LogError(string rsc, GameObject obj = null)
	{
		// A null obj produces an empty suffix, so the message names only the ID.
		LogWrap.LogErrorFormat("Invalid resource ID {0}{1}", rsc, (obj != null) ? " on " + Util.HierarchyPath(obj) : string.Empty);
	}

	public static void Preload(ThemeRsc theme)
	{
		// Enum.GetValues includes Default, so that member is also loaded here.
		foreach (ChunkRsc chunkRsc in Enum.GetValues(typeof(ChunkRsc)))
		{
			Cache.Add(Resources.Load<GameObject>(Get(chunkRsc)));
			// For each ID, the base prefab and the themed prefab are both loaded, for example
			// "Chunks/" + ID and then that path with the theme name appended.
			Cache.Add(Resources.Load<GameObject>(Get(chunkRsc) + theme));
		}

		foreach (ObstacleRsc obsRsc in Enum.GetValues(typeof(ObstacleRsc)))
		{
			Cache.Add(Resources.Load<GameObject>(Get(obsRsc)));
			Cache.Add(Resources.Load<GameObject>(Get(obsRsc) + theme));
		}
	}

	public static void Unload()
	{
		// Checking Count skips UnloadUnusedAssets when nothing was preloaded.
		if (Cache.Count > 0)
		{
			Cache.Clear();
			Resources.UnloadUnusedAssets();
		}
	}
}

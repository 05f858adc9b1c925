using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

namespace Crystal
{
/// <summary>
/// Small helpers shared by the framework and the game.
/// </summary>
public static class Util
{
	/// <summary>
	/// Bits as 0 and 1 characters, first bit first.
	/// </summary>
	public static string BitArrayToString(BitArray bits)
	{
		if (bits == null)
			return string.Empty;

		StringBuilder sb = new StringBuilder(bits.Length);
		for (int i = 0; i < bits.Length; i++)
			sb.Append(bits[i] ? '1' : '0');
		return sb.ToString();
	}

	/// <summary>
	/// Bytes as comma separated numbers, e.g. "1, 2, 3".
	/// </summary>
	public static string BytesToIntsString(byte[] bytes)
	{
		return bytes == null ? string.Empty : string.Join(", ", bytes);
	}

	/// <summary>
	/// Base64 text of the bytes; null gives an empty string.
	/// </summary>
	public static string BytesToString(byte[] bytes)
	{
		return bytes == null ? string.Empty : Convert.ToBase64String(bytes);
	}

	/// <summary>
	/// Bytes of Base64 text; null, empty or text that is not Base64 gives no bytes.
	/// </summary>
	public static byte[] StringToBytes(string s)
	{
		if (string.IsNullOrEmpty(s))
			return new byte[0];

		try
		{
			return Convert.FromBase64String(s);
		}
		catch (FormatException)
		{
			return new byte[0];
		}
	}

	/// <summary>
	/// Searches the whole subtree under parent, depth first.
	/// </summary>
	public static Transform FindChild(string name, Transform parent)
	{
		for (int i = 0; i < parent.childCount; i++)
		{
			Transform child = parent.GetChild(i);
			if (child.name == name)
				return child;

			Transform found = FindChild(name, child);
			if (found != null)
				return found;
		}
		return null;
	}

	/// <summary>
	/// Average of the vectors; an empty list gives zero.
	/// </summary>
	public static Vector2 GetAvg(List<Vector2> vectors)
	{
		if (vectors == null || vectors.Count == 0)
			return Vector2.zero;

		Vector2 sum = Vector2.zero;
		foreach (Vector2 v in vectors)
			sum += v;
		return sum / vectors.Count;
	}

	/// <summary>
	/// Path of names from the root, e.g. "Root/Child/Obj".
	/// </summary>
	public static string HierarchyPath(GameObject obj)
	{
		string path = obj.name;
		for (Transform t = obj.transform.parent; t != null; t = t.parent)
			path = t.name + "/" + path;
		return path;
	}

	/// <summary>
	/// Both ends are inside the range.
	/// </summary>
	public static bool IsInRange(TimeSpan value, TimeSpan min, TimeSpan max)
	{
		return value >= min && value <= max;
	}

	public static bool IsStandaloneEditor()
	{
		return Application.isEditor;
	}

	public static GameObject LoadResourceGO(string path)
	{
		return Load<GameObject>(path);
	}

	public static RuntimeAnimatorController LoadResourceRAC(string path)
	{
		return Load<RuntimeAnimatorController>(path);
	}

	public static ScriptableObject LoadResourceSO(string path)
	{
		return Load<ScriptableObject>(path);
	}

	private static T Load<T>(string path) where T : UnityEngine.Object
	{
		T rsc = Resources.Load<T>(path);
		if (rsc == null)
			LogWrap.LogErrorFormat("Could not load {0} resource at {1}", typeof(T).Name, path);
		return rsc;
	}

	public static void Quit()
	{
		Application.Quit();
	}

	/// <summary>
	/// Waits the frames, then puts the scrollbar at its top.
	/// </summary>
	public static IEnumerator ScrollAfter(int frames, Scrollbar scrollbar)
	{
		for (int i = 0; i < frames; i++)
			yield return null;

		if (scrollbar != null)
			scrollbar.value = 1f;
	}

	/// <summary>
	/// A new seed, which also seeds UnityEngine.Random.
	/// </summary>
	public static int SeedGet()
	{
		int seed = Guid.NewGuid().GetHashCode();
		UnityEngine.Random.InitState(seed);
		return seed;
	}

	/// <summary>
	/// Returns the path written, or null after logging why the write failed.
	/// </summary>
	public static string WriteBinaryFile(byte[] bytes, string path)
	{
		try
		{
			File.WriteAllBytes(path, bytes);
			return path;
		}
		catch (Exception e)
		{
			LogWrap.LogErrorFormat("Could not write {0}: {1}", path, e.Message);
			return null;
		}
	}
}
}

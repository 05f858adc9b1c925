using System;
using System.Collections.Generic;
using System.Text.Json;
using UnityEngine;

namespace Crystal
{
/// <summary>
/// Localised strings, from the strings file in Resources; each key holds its text per language.
/// </summary>
public static class Loc
{
	public static event Action OnLanguageChange;

	private const string StringsPath = "Loc/Strings";
	private const string KeyLanguage = "ffc10000";

	private static Dictionary<string, Dictionary<string, string>> Strings;

	public static string Get(string key)
	{
		return Get(key, GetLanguage());
	}

	/// <summary>
	/// A language without that text falls back to English; a missing key logs an error and gives
	/// the key itself.
	/// </summary>
	public static string Get(string key, Language lang)
	{
		Dictionary<string, string> texts;
		if (key == null || !Load().TryGetValue(key, out texts))
		{
			LogWrap.LogError("Missing localisation key " + key);
			return key;
		}

		string text;
		if (texts.TryGetValue(lang.ToString(), out text) || texts.TryGetValue(Language.enUS.ToString(), out text))
			return text;
		return key;
	}

	/// <summary>
	/// The saved language, English until one is set.
	/// </summary>
	public static Language GetLanguage()
	{
		return (Language)PlayerPrefs.GetInt(KeyLanguage, (int)Language.enUS);
	}

	public static void SetLanguage(Language lang)
	{
		PlayerPrefs.SetInt(KeyLanguage, (int)lang);
		if (OnLanguageChange != null)
			OnLanguageChange();
	}

	public static bool IsRightToLeft(Language lang)
	{
		return lang == Language.arSA;
	}

	private static Dictionary<string, Dictionary<string, string>> Load()
	{
		if (Strings == null)
		{
			TextAsset file = Resources.Load<TextAsset>(StringsPath);
			Strings = file == null
				? new Dictionary<string, Dictionary<string, string>>()
				: JsonSerializer.Deserialize<Dictionary<string, Dictionary<string, string>>>(file.text);
			if (file == null)
				LogWrap.LogError("Could not load strings at " + StringsPath);
		}
		return Strings;
	}
}
}

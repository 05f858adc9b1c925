using System;
using ArabicSupport;
using UnityEngine;
using UnityEngine.UI;

namespace Crystal
{
/// <summary>
/// Shows a localised string on the Text beside it, with variables, and follows language changes.
/// </summary>
public class LocText : MonoBehaviour
{
	[SerializeField]
	private string Key;

	[SerializeField]
	private bool RightToLeft;

	private object[] Vars;
	private Text Txt;

	private void Awake()
	{
		Txt = GetComponent<Text>();
	}

	/// <summary>
	/// Shows the text in the language of now, also after a change made while disabled.
	/// </summary>
	private void OnEnable()
	{
		Loc.OnLanguageChange += Refresh;
		Refresh();
	}

	private void OnDisable()
	{
		Loc.OnLanguageChange -= Refresh;
	}

	public string GetKey()
	{
		return Key;
	}

	public void SetKey(string key)
	{
		Key = key;
		Refresh();
	}

	public void SetVars(params object[] vars)
	{
		Vars = vars;
		Refresh();
	}

	public void SetKeyVars(string key, params object[] vars)
	{
		Key = key;
		Vars = vars;
		Refresh();
	}

	public virtual Language GetLang()
	{
		return Loc.GetLanguage();
	}

	/// <summary>
	/// With support on, right-to-left languages are shaped and ordered for display.
	/// </summary>
	public void SupportRightToLeft(bool support)
	{
		RightToLeft = support;
		Refresh();
	}

	public void Refresh()
	{
		if (Txt == null)
			Txt = GetComponent<Text>();
		if (Txt == null || string.IsNullOrEmpty(Key))
			return;

		Language lang = GetLang();
		string text = Loc.Get(Key, lang);
		if (Vars != null && Vars.Length > 0)
		{
			try
			{
				text = string.Format(text, Vars);
			}
			catch (FormatException)
			{
				LogWrap.LogErrorFormat("Variables do not fit the text of key {0} on {1}", Key, name);
			}
		}
		if (RightToLeft && Loc.IsRightToLeft(lang))
			text = ArabicFixer.Fix(text, false, false);
		Txt.text = text;
	}
}
}

/*
 * Handlers for UI buttons: one cycles the active Loc language through the Language values and
 * wraps at the end, the other steps a LocText level counter and then shows a win message.
 */
using UnityEngine;
using Crystal;

namespace Crystal
{
public class LocDemo : MonoBehaviour
{
	[SerializeField]
	private LocText LocLevel;

	private const string KeyLevel = "Level";
	private const string KeyLevelWin = "LevelWin";

	private int LevelId = 1;
	
	private void Awake()
	{
		LocLevel.SetVars(LevelId);
	}

	public void BtnLang()
	{
		ToggleLanguage();
	}

	public void BtnLevelInc()
	{
		LevelId++;
		// Example: starting from 1, presses show levels 2 and 3; the press that reaches 4 shows
		// the win key and resets to 0, so the next press shows level 1 again.
		if (LevelId >= 4)
		{
			LocLevel.SetKey(KeyLevelWin);
			LevelId = 0;
		}
		else
		{
			LocLevel.SetKeyVars(KeyLevel, LevelId);	
		}
	}
	
	private void ToggleLanguage()
	{
		Language[] arrLangs = (Language[])System.Enum.GetValues(typeof(Language));
		// A current language not found in the array gives -1, which is logged and leaves the
		// language unchanged.
		int i = System.Array.IndexOf(arrLangs, Loc.GetLanguage());
		
		// Increment index or reset to 0.
		if (i >= arrLangs.Length - 1)
		{
			i = 0;
		}
		else if (i >= 0)
		{
			i++;
		}
		else
		{
			LogWrap.LogErrorFormat("Invalid array index {0} for language {1}", i, Loc.GetLanguage());
		}

		if (i >= 0)
		{
			Loc.SetLanguage(arrLangs[i]);
			LogWrap.LogFormat(LogCat.Crystal, "Switched to language {0}", arrLangs[i]);
		}
	}
}
}

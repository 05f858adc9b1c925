/*
 * LocText that reports its own serialized language through GetLang; SetLang changes it and
 * refreshes.
 */
using UnityEngine;
using Crystal;

namespace Crystal
{
public class LocTextStatic : LocText
{
	[SerializeField]
	private Language Lang = Language.enUS;
	
	public override Language GetLang()
	{
		return Lang;
	}

	public void SetLang(Language lang)
	{
		Lang = lang;
		Refresh();
	}
}
}

/*
 * On click of the sibling Button, switches Loc to the language chosen in the inspector.
 */
using UnityEngine;
using UnityEngine.UI;
using Crystal;

namespace Crystal
{
public class LocLang : MonoBehaviour
{
	[SerializeField]
	private Language Lang;
	
	private Button BtnLanguage;
	
	void Awake()
	{
		BtnLanguage = GetComponent<Button>();
		BtnLanguage.onClick.AddListener(ClkLanguage);
	}

	public void ClkLanguage()
	{
		Loc.SetLanguage(Lang);
	}
}
}

/*
 * Once a second, fills the sibling Text with the raw Arabic string, its ArabicFixer.Fix result and
 * the arSA localisation of LocKey, so the three renderings can be compared.
 */
using System.Collections;
using ArabicSupport;
using UnityEngine;
using UnityEngine.UI;
using Crystal;

public class ArabicDemo : MonoBehaviour
{
	[SerializeField]
	private string Arabic;
	
	[SerializeField]
	private string LocKey;

	private Text	TxtOut;
	
	private void Awake()
	{
		TxtOut = GetComponent<Text>();
	}

	private void Start()
	{
		StartCoroutine(Translate());
	}
	
	private IEnumerator Translate()
	{
		while(true)
		{
			TxtOut.text = "This sentence (wrong display):\n" + Arabic + "\n\nWill appear correctly as:\n" + ArabicFixer.Fix(Arabic, false, false) + "\n\nFrom XML:\n" + Loc.Get(LocKey, Language.arSA);

			yield return new WaitForSeconds(1f);
		}
	}
}

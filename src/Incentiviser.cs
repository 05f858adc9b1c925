using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Puts one incentive on the game over panel: the first available of the quest, the prize, the
/// compete panel and sharing. The prefab holds each as an inactive child named after it.
/// </summary>
public static class Incentiviser
{
	public static IEnumerator Spawn(Transform parent, GameObject pfb)
	{
		// A frame passes so the game over panel is in place first.
		yield return null;

		string pick = Quest.IsAvailable() ? "Quest"
			: WinPrize.IsAvailable() ? "WinPrize"
			: CompeteMenu.IsAvailable() ? "Compete"
			: ShareMenu.IsAvailable() ? "Share"
			: null;
		if (pick == null)
			yield break;

		GameObject go = Object.Instantiate(pfb, parent, false);
		GameObject incentive = go.transform.Find(pick).gameObject;
		if (pick == "Share")
			incentive.GetComponent<Button>().onClick.AddListener(EventManager.FireShare);
		incentive.SetActive(true);
	}
}

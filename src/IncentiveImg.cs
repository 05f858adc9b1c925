using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The icon of an incentive, one sprite per IncentImg.
/// </summary>
public class IncentiveImg : MonoBehaviour
{
	[SerializeField] private Sprite[] Sprites;

	public void Set(IncentImg img)
	{
		GetComponent<Image>().sprite = Sprites[(int)img];
	}
}

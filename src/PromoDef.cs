using UnityEngine;

/// <summary>
/// A promoted item: its icon, text, reward and store links; whether it was rewarded is persisted.
/// </summary>
[CreateAssetMenu(fileName = "PromoDef", menuName = "Obstacles/Promo Definition")]
public class PromoDef : ScriptableObject
{
	public PromoItem Id;
	public Sprite Icon;
	public string LocKey;
	public int Reward;
	public bool ComingSoon;
	public string LinkAos, LinkIos, LinkWeb;

	private string KeyRewarded { get { return "ffc34" + ((int)Id).ToString("000"); } }

	/// <summary>
	/// Android and iOS open their stores; other platforms the web page.
	/// </summary>
	public string GetLink()
	{
		switch (Application.platform)
		{
			case RuntimePlatform.Android:
				return LinkAos;
			case RuntimePlatform.IPhonePlayer:
				return LinkIos;
			default:
				return LinkWeb;
		}
	}

	/// <summary>
	/// Coins for following the link, until they are paid.
	/// </summary>
	public int GetReward()
	{
		return IsRewarded() ? 0 : Reward;
	}

	public bool IsRewarded()
	{
		return Settings.Load(KeyRewarded, 0) != 0;
	}

	public void SetRewarded()
	{
		Settings.Save(KeyRewarded, 1);
		EventManager.FireReward(new RewardEventArgs("promo"));
	}
}

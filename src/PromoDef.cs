using UnityEngine;

public class PromoDef : ScriptableObject
{
	public PromoItem Id;
	public Sprite Icon;
	public string LocKey;
	public bool ComingSoon;
	public string GetLink() { throw new System.NotImplementedException("issue 4"); }
	public int GetReward() { throw new System.NotImplementedException("issue 4"); }
	public bool IsRewarded() { throw new System.NotImplementedException("issue 4"); }
	public void SetRewarded() { throw new System.NotImplementedException("issue 4"); }
}

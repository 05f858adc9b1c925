using UnityEngine;

public class IncentiveTimed : MonoBehaviour
{
	protected Crystal.LocText LocIncentive;
	protected virtual void Awake() { throw new System.NotImplementedException("issue 4"); }
	protected virtual void Activate() { throw new System.NotImplementedException("issue 4"); }
	protected virtual string GetTextKey() { throw new System.NotImplementedException("issue 4"); }
	protected virtual bool IsComplete() { throw new System.NotImplementedException("issue 4"); }
	protected static int CooldownRemaining(System.DateTime lastActivation, int cooldownSec) { throw new System.NotImplementedException("issue 4"); }
	protected static bool IsCooldownComplete(string key, int cooldownSec) { throw new System.NotImplementedException("issue 4"); }
	protected static void SetLastActivation(string key, System.DateTime time) { throw new System.NotImplementedException("issue 4"); }
	protected void FireReward() { throw new System.NotImplementedException("issue 4"); }
	protected void RunHighlight() { throw new System.NotImplementedException("issue 4"); }
	protected void StopHighlight() { throw new System.NotImplementedException("issue 4"); }
}

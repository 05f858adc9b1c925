using UnityEngine;

public static class QuestTracker
{
	public static int RewardAmt { get { throw new System.NotImplementedException("issue 4"); } }
	public static int Status { get { throw new System.NotImplementedException("issue 4"); } }
	public static string TextKey { get { throw new System.NotImplementedException("issue 4"); } }
	public static void Clear() { throw new System.NotImplementedException("issue 4"); }
	public static bool IsActive() { throw new System.NotImplementedException("issue 4"); }
	public static bool IsComplete() { throw new System.NotImplementedException("issue 4"); }
	public static void Refresh() { throw new System.NotImplementedException("issue 4"); }
}

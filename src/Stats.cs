using UnityEngine;

public static class Stats
{
	public static float LastTime { get { throw new System.NotImplementedException("issue 4"); } }
	public static int TotalJump { get { throw new System.NotImplementedException("issue 4"); } }
	public static int TotalKO { get { throw new System.NotImplementedException("issue 4"); } }
	public static int TotalQuest { get { throw new System.NotImplementedException("issue 4"); } }
	public static int TotalReward { get { throw new System.NotImplementedException("issue 4"); } }
	public static int TotalRun { get { throw new System.NotImplementedException("issue 4"); } }
	public static float TotalTime { get { throw new System.NotImplementedException("issue 4"); } }
	public static int TotalVictory { get { throw new System.NotImplementedException("issue 4"); } }
	public static int TotalVsWin { get { throw new System.NotImplementedException("issue 4"); } }
}

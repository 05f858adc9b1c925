using UnityEngine;

public static class Notify
{
	public static void Schedule(int delaySec, string locKey) { throw new System.NotImplementedException("issue 4"); }
}

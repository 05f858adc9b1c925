using UnityEngine;

public static class Promo
{
	public static PromoDef[] Defs { get { throw new System.NotImplementedException("issue 4"); } }
	public static int GetUnrewardedCount() { throw new System.NotImplementedException("issue 4"); }
	public static bool IsReady() { throw new System.NotImplementedException("issue 4"); }
}

using UnityEngine;

public static class Player
{
	public static void ForceKnockout(string reason) { throw new System.NotImplementedException("issue 6"); }
}

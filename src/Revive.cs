using UnityEngine;

public static class Revive
{
	public static int Claims;
	public static void SetPos(Vector3 pos) { throw new System.NotImplementedException("issue 4"); }
}

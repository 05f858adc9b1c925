using UnityEngine;

public static class Incentiviser
{
	public static System.Collections.IEnumerator Spawn(Transform parent, GameObject pfb) { throw new System.NotImplementedException("issue 4"); }
}

using UnityEngine;

public static class EveryplayManager
{
	public static bool IsRecSupported() { throw new System.NotImplementedException("issue 11"); }
	public static bool Record { get { throw new System.NotImplementedException("issue 11"); } set { throw new System.NotImplementedException("issue 11"); } }
}

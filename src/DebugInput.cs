using UnityEngine;

public static class DebugInput
{
	public static bool IsMove { get { throw new System.NotImplementedException("issue 6"); } }
}

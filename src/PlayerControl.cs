using UnityEngine;

public static class PlayerControl
{
	public static float RunPressure { get { throw new System.NotImplementedException("issue 6"); } set { throw new System.NotImplementedException("issue 6"); } }
}

using UnityEngine;

public static class Difficulty
{
	public static Diff Curr { get { throw new System.NotImplementedException("issue 4"); } }
	public static int RandHigh(int min, int max) { throw new System.NotImplementedException("issue 4"); }
	public static float RandLow(float min, float max) { throw new System.NotImplementedException("issue 4"); }
	public static int RandLow(int min, int max) { throw new System.NotImplementedException("issue 4"); }
}

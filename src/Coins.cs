using UnityEngine;

public static class Coins
{
	public static int Total { get { throw new System.NotImplementedException("issue 4"); } }
	public static int Mult { get { throw new System.NotImplementedException("issue 4"); } }
	public static void Add(int amt) { throw new System.NotImplementedException("issue 4"); }
	public static void Subtract(int amt) { throw new System.NotImplementedException("issue 4"); }
}

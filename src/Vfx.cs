using UnityEngine;

public static class Vfx
{
	public static GameObject PfbBigBallHit { get { throw new System.NotImplementedException("issue 6"); } }
	public static GameObject PfbConfetti { get { throw new System.NotImplementedException("issue 6"); } }
	public static GameObject PfbDizzy { get { throw new System.NotImplementedException("issue 6"); } }
	public static GameObject PfbFireCalm { get { throw new System.NotImplementedException("issue 6"); } }
	public static GameObject PfbFireworkSingle { get { throw new System.NotImplementedException("issue 6"); } }
	public static GameObject PfbFireworkTrail { get { throw new System.NotImplementedException("issue 6"); } }
	public static GameObject PfbShield { get { throw new System.NotImplementedException("issue 6"); } }
}

using UnityEngine;

public class Versus : Photon.MonoBehaviour
{
	public const string KoReasonTimer = "VsTimer";
	public static bool Active { get; private set; }
	public static int[] Antes { get { throw new System.NotImplementedException("issue 10"); } }
	public static int CurrAnte { get { throw new System.NotImplementedException("issue 10"); } }
	public static int CurrPot { get { throw new System.NotImplementedException("issue 10"); } }
	public static string GetOpponentName() { throw new System.NotImplementedException("issue 10"); }
	public static void AddRemoteForce(Vector3 force) { throw new System.NotImplementedException("issue 10"); }
}

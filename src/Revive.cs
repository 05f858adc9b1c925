using UnityEngine;

/// <summary>
/// Where a revived player comes back, and how many revives this run has claimed.
/// </summary>
public static class Revive
{
	public static int Claims;

	private static Vector3 Pos;

	public static void Init()
	{
		EventManager.OnPlay -= OnPlay;
		EventManager.OnPlay += OnPlay;
		EventManager.OnTeleport -= OnTeleport;
		EventManager.OnTeleport += OnTeleport;
	}

	public static void SetPos(Vector3 pos)
	{
		Pos = pos;
	}

	/// <summary>
	/// A new run has claimed nothing and revives at the player's start.
	/// </summary>
	private static void OnPlay()
	{
		Claims = 0;
		Pos = GameObject.FindWithTag("Player").transform.position;
	}

	/// <summary>
	/// Puts the player's animated body back at the revive position, then tells everyone.
	/// </summary>
	private static void OnTeleport()
	{
		GameObject plr = GameObject.FindWithTag("Player");
		plr.GetComponent<PlayerRagdoll>().Deactivate();
		plr.transform.position = Pos;
		plr.transform.rotation = Quaternion.identity;
		Rigidbody rb = plr.GetComponent<Rigidbody>();
		rb.velocity = Vector3.zero;
		EventManager.FireRevive();
	}
}

using UnityEngine;

/// <summary>
/// A pooled obstacle: it knocks out the player it hits, unless the player holds a shield, which is
/// spent instead while the obstacle clears the way.
/// </summary>
[RequireComponent(typeof(Collider))]
public class Obstacle : MonoBehaviour
{
	[SerializeField] private ObstacleRsc Rsc;
	[SerializeField] private float Impulse = 150f;

	private void OnCollisionEnter(Collision c)
	{
		if (!c.gameObject.CompareTag("Player"))
			return;
		PlayerRagdoll ragdoll = c.transform.root.GetComponent<PlayerRagdoll>();
		if (ragdoll == null || ragdoll.IsRagdolled)
			return;

		PlayerShield shield = ragdoll.GetComponent<PlayerShield>();
		if (shield != null && shield.ShieldActive)
		{
			shield.Consume(true);
			Disable();
			return;
		}
		Player.ForceKnockout(Rsc.ToString().ToLower());
		ragdoll.AddForce((c.transform.position - transform.position).normalized * Impulse);
	}

	/// <summary>
	/// Back to its pool.
	/// </summary>
	public void Disable()
	{
		gameObject.SetActive(false);
	}

	public void Reset(Vector3 pos, Quaternion rot)
	{
		transform.position = pos;
		transform.rotation = rot;
		gameObject.SetActive(true);
	}
}

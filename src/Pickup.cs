/*
 * Themed pickup that awards coins or shields when a Player-tagged collider enters its trigger,
 * then animates and removes itself. Awake resolves the pickup ID to a resource path before
 * base.Awake, because ThemedAsset builds ThemedMesh from that path. Awake then gives ThemedMesh a
 * PropRotate set to the idle spin. On contact the collider is disabled before the award, so later
 * contacts do not award again. Consume then switches the spin, adds a translation tween, spawns
 * any effects and destroys the object after CollectTime.
 */
using Crystal;
using System.Collections;
using UnityEngine;

[RequireComponent(typeof(Collider))]
public class Pickup : ThemedAsset
{
	[SerializeField] private PickupRsc RscMesh;
	[SerializeField] private Vector3 IdleRot;
	[SerializeField] private Vector3 CollectRot;
	[SerializeField] private Vector3 CollectTrans;
	[SerializeField] private TweenCurve CollectCurve;
	[SerializeField] private float CollectTime;
	[SerializeField] private ParticleSystem CollectVfx;
	[SerializeField] private Text3d CollectText;

	private Collider Col;
	private PropRotate PropRot;

	protected override void Awake()
	{
		// An invalid (Default) ID leaves RscBase unset and logs an error with this object's
		// hierarchy path.
		if (ResourceNames.IsValid(RscMesh, gameObject))
		{
			RscBase = ResourceNames.Get(RscMesh);
		}

		base.Awake();

		Col = GetComponent<Collider>();

		PropRot = ThemedMesh.AddComponent<PropRotate>();
		PropRot.Set(IdleRot);
	}

	private void OnTriggerEnter(Collider c)
	{
		if (c.gameObject.CompareTag("Player"))
		{
			// Disable collider and process pickup
			Col.enabled = false;
			Process();

			// Start collection animation
			StartCoroutine(Consume());
		}
	}

	private void Process()
	{
		switch (RscMesh)
		{
			case PickupRsc.Coin:
				// MegaCoin is worth five coins, so with Coins.Mult at 2 a coin adds 2 and a
				// MegaCoin adds 10.
				Coins.Add(Coins.Mult);
				break;
			case PickupRsc.MegaCoin:
				Coins.Add(5 * Coins.Mult);
				// MegaCoin also reports an achievement with progress 100.
				SocialManager.ReportAchievement("ACHIEVEMENT_ID_PLACEHOLDER", 100d, false);
				break;
			case PickupRsc.Shield:
				Shields.Add(Shields.Mult);
				break;
			default:
				LogWrap.LogError("Invalid pickup resource ID on " + name);
				break;
		}
	}

	/// <summary>
	/// Collection animation.
	/// </summary>
	private IEnumerator Consume()
	{
		// Rotate toward the player
		PropRot.Set(CollectRot);

		// Translate toward the player
		PropTranslate propTrans = ThemedMesh.AddComponent<PropTranslate>();
		// The tween lasts CollectTime, the same delay used before Destroy below, so the motion
		// finishes before the pickup is removed.
		propTrans.Set(CollectCurve, CollectTime, true, CollectTrans);

		// Spawn particle effect
		if (CollectVfx != null)
		{
			// The effect is instantiated with no parent, so it outlives the pickup when the pickup
			// is destroyed.
			Instantiate(CollectVfx.gameObject, transform.position, Quaternion.identity);
		}

		// Spawn text
		if (CollectText != null)
		{
			Instantiate(CollectText.gameObject, transform.position, Quaternion.identity);
		}
	
		// Wait, then destroy
		yield return new WaitForSeconds(CollectTime);
		Destroy(gameObject);
	}
}

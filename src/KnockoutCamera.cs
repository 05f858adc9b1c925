using Crystal;
using UnityEngine;

/// <summary>
/// After a knockout: takes over from the player camera, follows the ragdoll and captures it, then
/// offers a revive when one can be had, or ends the game.
/// </summary>
[RequireComponent(typeof(CaptureAnim))]
public class KnockoutCamera : GenericCamera
{
	[SerializeField] private float KnockoutTime = 3f;
	[SerializeField] private Vector3 Offset = new Vector3(-3f, 3f, -6f);

	/// <summary>
	/// Revives a run may claim.
	/// </summary>
	private const int ClaimLimit = 1;
	private const string VideoRevive = "video_revive";

	private CaptureAnim Cap;
	private Transform Target;
	private Coroutine Wait;

	protected override void Awake()
	{
		base.Awake();
		Cap = GetComponent<CaptureAnim>();
	}

	protected override void OnEnable()
	{
		base.OnEnable();
		EventManager.OnKnockout += OnKnockout;
		EventManager.OnRevive += Deactivate;
		EventManager.OnRestart += Deactivate;
	}

	protected override void OnDisable()
	{
		base.OnDisable();
		EventManager.OnKnockout -= OnKnockout;
		EventManager.OnRevive -= Deactivate;
		EventManager.OnRestart -= Deactivate;
	}

	private void OnKnockout()
	{
		Activate();
		Target = GameObject.FindWithTag("Player").GetComponent<PlayerRagdoll>().GetRagdollRoot();
		Cap.Activate();
		Wait = StartCoroutine(Offer(KnockoutTime));
	}

	private void LateUpdate()
	{
		if (Cam.enabled && Target != null)
		{
			transform.position = Target.position + Offset;
			transform.LookAt(Target.position);
		}
	}

	/// <summary>
	/// Offers at once; later calls do nothing.
	/// </summary>
	public void Skip()
	{
		if (Wait != null)
		{
			StopCoroutine(Wait);
			StartCoroutine(Offer(0f));
		}
	}

	private System.Collections.IEnumerator Offer(float delay)
	{
		yield return new WaitForSeconds(delay);
		Wait = null;
		// In Versus mode the match's result ends the game; after the challenge's end no revive is offered.
		if (Versus.Active)
			yield break;
		bool canPay = Shields.Total > 0 || AdManager.IsSupported() && AdManager.IsVideoReady(VideoRevive);
		if (canPay && Revive.Claims < ClaimLimit && !Challenge.Ended)
			EventManager.FireReviveOffer();
		else
			EventManager.FireGameOver();
	}
}

/*
 * Follows the player during play. Offset and aim point glide toward the primary values plus
 * optional extras that other code sets. It is active from OnGame or OnRevive until knockout, and
 * every deactivation snaps it back to its primary framing.
 */
using UnityEngine;

public class PlayerCamera : GenericCamera
{
	[SerializeField]
	private Vector3 PrimOffset =	new Vector3(-3, 6, -0.75f);
	[SerializeField]
	private Vector3 PrimLookAt =	new Vector3(3, 0, 1);

	/// <summary>
	/// Added to the primary offset and look-at point. Reset clears them.
	/// </summary>
	[SerializeField]
	private Vector3 AddOffset =		Vector3.zero;
	[SerializeField]
	private Vector3 AddLookAt =		Vector3.zero;

	/// <summary>
	/// Current smoothed offset and aim point, relative to the player.
	/// </summary>
	private Vector3 Offset;
	private Vector3 LookAt;

	/// <summary>
	/// SmoothDamp keeps its velocity state here between frames.
	/// </summary>
	private Vector3 VelOffset;
	private Vector3 VelLookAt;

	[SerializeField]
	private float	SmoothTime =	1.5f;

	private Transform TfmPlayer;

	protected override void Awake()
	{
		base.Awake();

		Reset(true);
	}

	protected override void OnEnable()
	{
		base.OnEnable();

		EventManager.OnGame +=		Activate;
		EventManager.OnKnockout +=	Deactivate;
		EventManager.OnRevive +=	Activate;
	}

	protected override void OnDisable()
	{
		base.OnDisable();

		EventManager.OnGame -=		Activate;
		EventManager.OnKnockout -=	Deactivate;
		EventManager.OnRevive -=	Activate;
	}

	protected override void Activate()
	{
		base.Activate();

		// The player is looked up on each activation, for example after a revive.
		TfmPlayer = GameObject.FindWithTag("Player").transform;
	}

	protected override void Deactivate()
	{
		base.Deactivate();

		Reset(true);
	}

	private void LateUpdate()
	{
		if (Cam.isActiveAndEnabled)
		{
			// Each value moves toward its target over about SmoothTime seconds. With the defaults
			// and a player at (10,0,0), the camera settles at (7,6,-0.75) and aims at (13,0,1).
			Offset =	Vector3.SmoothDamp(Offset, PrimOffset + AddOffset, ref VelOffset, SmoothTime);
			LookAt =	Vector3.SmoothDamp(LookAt, PrimLookAt + AddLookAt, ref VelLookAt, SmoothTime);
			transform.position =	TfmPlayer.position + Offset;
			transform.LookAt(		TfmPlayer.position + LookAt);
		}
	}

	public void SetAddOffset(Vector3 offset)
	{
		AddOffset = offset;
	}

	public void SetAddLookAt(Vector3 lookAt)
	{
		AddLookAt = lookAt;
	}

	/// <summary>
	/// Always clears the extras. With instant true it also jumps to the primary framing; with
	/// false, LateUpdate glides back to it.
	/// </summary>
	public void Reset(bool instant)
	{
		SetAddOffset(Vector3.zero);
		SetAddLookAt(Vector3.zero);

		if (instant)
		{
			Offset =	PrimOffset;
			LookAt =	PrimLookAt;
		}
	}
}

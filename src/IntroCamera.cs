/*
 * Camera for the intro: it follows an animated transform while the animation plays, then keeps
 * looking at the player. It is active from the OnIntro event until OnGame.
 */
using UnityEngine;

public class IntroCamera : GenericCamera
{
	[SerializeField]
	private Animation	Anim;

	private Transform	TfmPlayer;

	private Vector3		RotOffset =	new Vector3(0, -90, 0); // Offset for the animation.

	protected override void OnEnable()
	{
		base.OnEnable();

		EventManager.OnIntro += Activate;
		EventManager.OnGame +=	Deactivate;
	}

	protected override void OnDisable()
	{
		base.OnDisable();

		EventManager.OnIntro -= Activate;
		EventManager.OnGame -=	Deactivate;
	}

	protected override void Activate()
	{
		base.Activate();

		// Looked up on activation; LateUpdate relies on this when the animation has stopped.
		TfmPlayer = GameObject.FindWithTag("Player").transform;
	}

	private void LateUpdate()
	{
		if (Cam.isActiveAndEnabled)
		{
			if (Anim.isPlaying)
				MatchAnim();
			else
				transform.LookAt(TfmPlayer.position);
		}
	}

	/// <summary>
	/// Copies the animated transform's position and pitch and yaw, drops the roll, then adds the
	/// yaw offset; an animated yaw of 90 gives a camera yaw of 0.
	/// </summary>
	private void MatchAnim()
	{
		transform.position = Anim.transform.position;
		Vector3 rot = new Vector3(Anim.transform.rotation.eulerAngles.x, Anim.transform.rotation.eulerAngles.y, 0);
		transform.rotation = Quaternion.Euler(rot + RotOffset);
	}
}

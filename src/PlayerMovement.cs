using System.Collections;
using UnityEngine;

/// <summary>
/// Moves the player's body: runs along +x while told to, jumps and bounces, and plays the
/// animator's actions, which in Versus mode the player's network mirror sends to the others.
/// </summary>
[RequireComponent(typeof(Rigidbody))]
public class PlayerMovement : MonoBehaviour
{
	[SerializeField] private float Speed = 3.5f;
	[SerializeField] private float JumpSpeed = 6f;
	[SerializeField] private float RootMotionTime = 1f;

	/// <summary>
	/// How far below the feet the ground may be.
	/// </summary>
	private const float GroundRay = 0.3f;

	private static readonly int HashGrounded = Animator.StringToHash("Grounded");
	private static readonly int HashRunning = Animator.StringToHash("Running");
	private static readonly int HashIdleType = Animator.StringToHash("IdleType");
	private static readonly int HashRunType = Animator.StringToHash("RunType");

	private Rigidbody Rb;
	private Animator Anim;
	private PlayerAudio Audio;
	private PlayerRagdoll Ragdoll;
	private Vector3 StartPos;
	private float RunSpeed;

	public bool IsGrounded { get { return GetGrounded(transform.position); } }

	/// <summary>
	/// Whether terrain lies just below a position.
	/// </summary>
	public static bool GetGrounded(Vector3 pos)
	{
		return Physics.Raycast(pos + Vector3.up * 0.1f, Vector3.down, GroundRay + 0.1f, Layers.GetLayerMask(LayerIds.Terrain));
	}

	private void Awake()
	{
		Rb = GetComponent<Rigidbody>();
		Anim = GetComponent<Animator>();
		Audio = GetComponent<PlayerAudio>();
		Ragdoll = GetComponent<PlayerRagdoll>();
		StartPos = transform.position;
	}

	private void OnEnable()
	{
		EventManager.OnRestart += OnRestart;
	}

	private void OnDisable()
	{
		EventManager.OnRestart -= OnRestart;
	}

	/// <summary>
	/// Told each frame: 0 stops, 1 runs at full speed.
	/// </summary>
	public void Run(float speed)
	{
		RunSpeed = speed;
	}

	private void FixedUpdate()
	{
		if (Ragdoll.IsRagdolled)
			return;
		if (!Anim.applyRootMotion)
			Rb.velocity = new Vector3(RunSpeed * Speed, Rb.velocity.y, 0f);
		Anim.SetBool(HashRunning, RunSpeed > 0f);
		Anim.SetBool(HashGrounded, IsGrounded);
	}

	/// <summary>
	/// Only the callers check that the player is grounded.
	/// </summary>
	public void Jump(float mult)
	{
		Rb.velocity = new Vector3(Rb.velocity.x, JumpSpeed * mult, 0f);
		Trigger("Jump");
		Audio.Jump();
		EventManager.FireJump();
	}

	public void Bounce(Vector3 dir)
	{
		Rb.velocity = dir * JumpSpeed;
		Trigger("Jump");
		Audio.Jump();
	}

	/// <summary>
	/// A survived hit makes the player wriggle free.
	/// </summary>
	public void ShieldConsumed(bool playerSurvived)
	{
		Audio.ShieldBreak(playerSurvived);
		if (playerSurvived)
			Trigger("Wriggle");
	}

	public void Cheer() { Trigger("Cheer"); }
	public void CheerFireworks() { Trigger("CheerFireworks"); }
	public void Climb() { Trigger("Climb", true); }
	public void DiveRoll() { Trigger("DiveRoll", true); }

	public void SetIdleType(IdleType type)
	{
		Anim.SetInteger(HashIdleType, (int)type);
		Mirror("AnimSetInteger", HashIdleType, (int)type);
	}

	public void SetRunType(RunType type)
	{
		Anim.SetInteger(HashRunType, (int)type);
		Mirror("AnimSetInteger", HashRunType, (int)type);
	}

	/// <summary>
	/// Moves sideways onto the target's line and turns as it faces, over the duration.
	/// </summary>
	public void Align(Transform target, float duration)
	{
		StartCoroutine(AlignTo(target, duration));
	}

	private IEnumerator AlignTo(Transform target, float duration)
	{
		float fromZ = transform.position.z;
		Quaternion fromRot = transform.rotation;
		for (float t = 0f; t < duration; t += Time.deltaTime)
		{
			Vector3 p = transform.position;
			transform.position = new Vector3(p.x, p.y, Mathf.Lerp(fromZ, target.position.z, t / duration));
			transform.rotation = Quaternion.Slerp(fromRot, target.rotation, t / duration);
			yield return null;
		}
		Vector3 end = transform.position;
		transform.position = new Vector3(end.x, end.y, target.position.z);
		transform.rotation = target.rotation;
	}

	/// <summary>
	/// An animator trigger; root motion ones move the body by the animation for a while.
	/// </summary>
	private void Trigger(string anim, bool rootMotion = false)
	{
		int hash = Animator.StringToHash(anim);
		Anim.SetTrigger(hash);
		if (rootMotion)
			StartCoroutine(RootMotion());
		Mirror(rootMotion ? "AnimSetTriggerRoot" : "AnimSetTrigger", hash);
	}

	private IEnumerator RootMotion()
	{
		Anim.applyRootMotion = true;
		yield return new WaitForSeconds(RootMotionTime);
		Anim.applyRootMotion = false;
	}

	private static void Mirror(string rpc, params object[] args)
	{
		GameObject net = Versus.Active ? GameObject.FindWithTag("PlrNetLocal") : null;
		if (net != null)
			net.GetComponent<PhotonView>().RPC(rpc, PhotonTargets.Others, args);
	}

	/// <summary>
	/// Back at the start, animated, for the next run.
	/// </summary>
	private void OnRestart()
	{
		StopAllCoroutines();
		Ragdoll.Deactivate();
		Anim.applyRootMotion = false;
		transform.position = StartPos;
		transform.rotation = Quaternion.identity;
		Rb.velocity = Vector3.zero;
		RunSpeed = 0f;
	}
}

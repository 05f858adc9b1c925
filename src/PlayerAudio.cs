/*
 * Plays the player's sounds on one AudioSource added in Awake. The clips come from an AvatarAudio
 * pack loaded from Resources by the active avatar's name and reloaded when the avatar event fires.
 * Footsteps run from Update on a timer, knockout and victory sounds come from events, and hits,
 * jumps and shield breaks are called by other code.
 */
using System;
using Crystal;
using UnityEngine;

/// <summary>
/// The player's sounds, from the active avatar's audio pack: steps while running, jumps, hits,
/// knockouts, victories and the shield.
/// </summary>
public class PlayerAudio : MonoBehaviour
{
	[SerializeField] private float StepInterval = 0.3f;

	private AvatarAudio Pack;
	private AudioSource Src;
	private Rigidbody Rb;
	private float StepTimer;
	private int StepIdx;

	private void Awake()
	{
		Src = AudioWrap.AddSource(gameObject, AudioBank.Get.GrpAvatar);
		Rb = GetComponent<Rigidbody>();
		Load(Avatars.GetActiveDefinition());
	}

	private void OnEnable()
	{
		EventManager.OnKnockout += Knockout;
		EventManager.OnVictory += Victory;
		EventManager.OnAvatar += OnAvatar;
	}

	private void OnDisable()
	{
		EventManager.OnKnockout -= Knockout;
		EventManager.OnVictory -= Victory;
		EventManager.OnAvatar -= OnAvatar;
	}

	private void OnAvatar(AvatarEventArgs e)
	{
		Load(e.Definition);
	}

	private void Load(AvatarDef def)
	{
		// The avatar's Name must match an AvatarRsc member, or Enum.Parse throws. The pack's pitch
		// applies to every sound from this source.
		Pack = Resources.Load<AvatarAudio>(ResourceNames.GetAudio((AvatarRsc)Enum.Parse(typeof(AvatarRsc), def.Name)));
		Src.pitch = Pack.Pitch;
	}

	/// <summary>
	/// Steps while running on the ground.
	/// </summary>
	private void Update()
	{
		// The timer pauses rather than resets while the player is slower than 0.1 to the right or
		// airborne, so it resumes with its remaining time.
		if (Rb.velocity.x < 0.1f || !PlayerMovement.GetGrounded(transform.position))
			return;
		StepTimer -= Time.deltaTime;
		if (StepTimer <= 0f && Pack.Steps.Length > 0)
		{
			StepTimer = StepInterval;
			// Sequential packs cycle: with 3 steps and StepIdx 2 the next is 0. Because StepIdx
			// starts at 0, the first sequential step plays index 1 when there is more than one
			// step.
			StepIdx = Pack.StepsSequential ? (StepIdx + 1) % Pack.Steps.Length : UnityEngine.Random.Range(0, Pack.Steps.Length);
			AudioWrap.PlayOneShot(AudCat.Avatar, Src, Pack.Steps[StepIdx], Pack.StepsVol);
		}
	}

	/// <summary>
	/// Louder the harder the hit; 1 is a hit of full strength.
	/// </summary>
	public void Hit(float normalisedImpulse)
	{
		// An impulse of 0.5 gives half of HitsVol; anything of 1 or more gives full HitsVol.
		Play(Pack.Hits, Pack.HitsVol * Mathf.Min(1f, normalisedImpulse));
	}

	public void Jump()
	{
		Play(Pack.Jumps, Pack.JumpsVol);
	}

	public void ShieldBreak(bool playerSurvived)
	{
		AudioWrap.PlayOneShot(AudCat.Avatar, Src, AudioBank.Get.ShieldBreak, Pack.ShieldVol);
		// The wriggle follows the break only when the player survived the hit.
		if (playerSurvived)
			AudioWrap.PlayOneShot(AudCat.Avatar, Src, AudioBank.Get.Wriggle, AudioBank.Get.WriggleVol);
	}

	private void Knockout()
	{
		Play(Pack.Knockouts, Pack.KnockoutsVol);
	}

	private void Victory()
	{
		Play(Pack.Victories, Pack.VictoriesVol);
	}

	private void Play(AudioClip[] clips, float vol)
	{
		// A null or empty clip array plays nothing.
		if (clips != null && clips.Length > 0)
			AudioWrap.PlayOneShot(AudCat.Avatar, Src, clips[UnityEngine.Random.Range(0, clips.Length)], vol);
	}
}

using Crystal;
using UnityEngine;

/// <summary>
/// Reads the input each frame and tells the player's movement to run or stop: one held touch runs
/// (with pressure touch, a press that reaches RunPressure); in Scream mode the voice does.
/// </summary>
public class PlayerControl : MonoBehaviour
{
	/// <summary>
	/// The press a pressure touch must reach to run.
	/// </summary>
	public static float RunPressure { get; set; } = 1f;

	[SerializeField] private float SlowSpeed = 0.5f;

	private PlayerMovement Move;
	private bool Allowed;
	private bool MatchOver;

	private void Awake()
	{
		Move = GetComponent<PlayerMovement>();
	}

	private void OnEnable()
	{
		EventManager.OnGame += Allow;
		EventManager.OnRevive += Allow;
		EventManager.OnKnockout += Forbid;
		EventManager.OnRestart += OnRestart;
		EventManager.OnVsResult += OnVsResult;
	}

	private void OnDisable()
	{
		EventManager.OnGame -= Allow;
		EventManager.OnRevive -= Allow;
		EventManager.OnKnockout -= Forbid;
		EventManager.OnRestart -= OnRestart;
		EventManager.OnVsResult -= OnVsResult;
	}

	private void Allow() { Allowed = !MatchOver; }
	private void Forbid() { Allowed = false; }
	private void OnRestart() { Forbid(); MatchOver = false; }
	/// <summary>
	/// The match's result ends the run, also when the opponent left while both ran or before the
	/// game began.
	/// </summary>
	private void OnVsResult(VsResultEventArgs e) { Forbid(); MatchOver = true; }

	private void Update()
	{
		Move.Run(Allowed ? GetSpeed() : 0f);
	}

	/// <summary>
	/// 1 runs, 0 stops, between them runs slowly.
	/// </summary>
	private float GetSpeed()
	{
		if (DebugInput.IsMove || TutorialMove.Autorun)
			return 1f;
		if (Settings.Mode == GameMode.Scream)
			return Scream.IsNormal() ? 1f : Scream.IsSlow() ? SlowSpeed : 0f;
		if (XInput.HeldCount() != 1 || XInput.IsGuiSelected())
			return 0f;
		return !XInput.IsPressure() || XInput.GetPressuresMax() >= RunPressure ? 1f : 0f;
	}
}

/*
 * Mode picker in which each button fires a mode event with its GameMode and then tweens the menu
 * out. Scream mode needs audio recording. Where permissions are required and not yet held, it
 * first requests RECORD_AUDIO and continues only when OnPermit reports that permission granted.
 */
using Crystal;
using UnityEngine;

public class ModeMenu : BackMenu
{
	private TweenCollection TwnCol;

	protected override void Awake()
	{
		base.Awake();
		TwnCol = GetComponent<TweenCollection>();
	}

	private void OnEnable()
	{
		EventManager.OnPermit += OnPermit;
	}

	private void OnDisable()
	{
		EventManager.OnPermit -= OnPermit;
	}

	private void Deactivate()
	{
		TwnCol.RunTweenOuts();
	}

	public void ClkEndless()
	{
		EventManager.FireMode(new ModeEventArgs(GameMode.Endless));
		Deactivate();
	}

	public void ClkChallenge()
	{
		EventManager.FireMode(new ModeEventArgs(GameMode.Challenge));
		Deactivate();
	}

	public void ClkScream()
	{
		if (Permit.IsRequired() && !Permit.RecordAudio)
			Permit.Request(Permission.RECORD_AUDIO);
		else
			ScreamMode();
	}

	private void OnPermit(PermitEventArgs e)
	{
		// A denied request, or any other permission, leaves the menu open with no mode chosen.
		if (e.Perm == Permission.RECORD_AUDIO && e.Granted) {
			ScreamMode();
		}
	}

	private void ScreamMode()
	{
		EventManager.FireMode(new ModeEventArgs(GameMode.Scream));
		Deactivate();
	}

	public void ClkVersus()
	{
		EventManager.FireMode(new ModeEventArgs(GameMode.Versus));
		Deactivate();
	}
}

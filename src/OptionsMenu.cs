/*
 * Binds the settings toggles to Settings and forwards the other buttons to events or the shop. The
 * high-detail and notification toggles are inverted: on means the setting is off, both when read
 * in Awake and when written back in their click handlers. The music and sound toggles are on when
 * muted.
 */
using UnityEngine;
using UnityEngine.UI;

public class OptionsMenu : BackMenu
{
	[SerializeField] private Toggle TglHighDetail;
	[SerializeField] private Toggle TglMusic;
	[SerializeField] private Toggle TglNotify;
	[SerializeField] private Toggle TglSfx;
	[SerializeField] private Text TxtVersion;

	private Shop MgrShop;

	protected override void Awake()
	{
		base.Awake();
		// Inverted, so with high detail enabled the toggle shows off, matching the negation in
		// ClkHighDetail.
		TglHighDetail.isOn = !Settings.GetHighDetail();
		TglMusic.isOn = Settings.GetMuteMusic();
		TglNotify.isOn = !Settings.GetNotify();
		TglSfx.isOn = Settings.GetMuteSfx();
		TxtVersion.text = Settings.VersionStr;
		// The Shop is found by tag once here; ClkRestorePurchases depends on it.
		MgrShop = GameObject.FindWithTag("Shop").GetComponent<Shop>();
	}

	public void Clk3dTouch()
	{
		EventManager.Fire3dTouch();
	}

	public void ClkBug()
	{
		EventManager.FireFeedback(new FeedbackEventArgs(FeedbackState.Open));
	}

	public void ClkCredits()
	{
		EventManager.FireCredits();
	}

	public void ClkHighDetail()
	{
		Settings.SetHighDetail(!TglHighDetail.isOn);
	}

	public void ClkHowToPlay()
	{
		EventManager.FireModalMsg(new ModalMsgEventArgs(
				true, "TuteMoveTitle", TutorialMove.TuteMoveBody, ModalMsgId.None
		));
	}

	public void ClkLanguages()
	{
		EventManager.FireLanguage();
	}

	public void ClkMuteSfx()
	{
		Settings.SetMuteSfx(TglSfx.isOn);
	}

	public void ClkMuteMusic()
	{
		Settings.SetMuteMusic(TglMusic.isOn);
	}

	public void ClkNotifications()
	{
		Settings.SetNotify(!TglNotify.isOn);
	}

	public void ClkRestorePurchases()
	{
		MgrShop.RestorePurchases();
	}

	public void ClkStats()
	{
		EventManager.FireStats();
	}
}

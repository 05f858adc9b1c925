/*
 * Revive offer: the player can watch a rewarded video or spend one shield. Either path sets
 * DoRevive, fires a reward event and tweens the menu out. Deactivate counts a revive claim and
 * fires a teleport when DoRevive is set, and otherwise fires game over. Opening the menu resets
 * the ad cooldown and fires an offer event.
 */
using Crystal;
using UnityEngine;
using UnityEngine.UI;

public class ReviveMenu : BackMenu
{
	[SerializeField] private Button BtnAd;
	[SerializeField] private Button BtnShield;
	[SerializeField] private TweenCollection TwnCol;
	[SerializeField] private AudioClip ClpShield;

	private AudioSource AudSrc;
	private bool DoRevive;

	protected override void Awake()
	{
		base.Awake();
		// Each button starts disabled when it cannot pay: no shields held, or no revive video
		// ready.
		if (Shields.Total <= 0) BtnShield.interactable = false;
		if (!AdManager.IsSupported() || !AdManager.IsVideoReady("video_revive"))
			BtnAd.interactable = false;
		AudSrc = GetComponent<AudioSource>();
		AdManager.ResetCooldown();
		FireOffer();
	}

	private void OnEnable()
	{
		EventManager.OnVideoEnd += OnVideoEnd;
	}

	private void OnDisable()
	{
		EventManager.OnVideoEnd -= OnVideoEnd;
	}

	public void Deactivate()
	{
		if (DoRevive) {
			Revive.Claims++;
			EventManager.FireTeleport();
		} else {
			EventManager.FireGameOver();
		}
		Destroy(gameObject);
	}

	public void PayAd()
	{
		PlayAd();
	}

	private void PlayAd()
	{
		if (AdManager.IsVideoReady("video_revive")) {
			AdManager.ShowVideo("video_revive");
		} else {
			BtnAd.interactable = false;
			LogWrap.LogError("Ad could not be played - was not ready");
		}
	}

	private void OnVideoEnd(VideoEndEventArgs e)
	{
		// Skipped or failed videos leave the menu open, so the shield or game over is still
		// possible.
		if (e.Result == VideoResult.Succeeded) {
			DoRevive = true;
			FireReward();
			TwnCol.RunTweenOuts();
		}
	}

	public void PayShield()
	{
		// Stops a shield from being spent once a revive is already earned, for example by a second
		// tap during the tween out.
		if (DoRevive) return;
		Shields.Subtract(1);
		AudioWrap.Play(AudCat.Sfx, AudSrc, ClpShield);
		DoRevive = true;
		FireReward();
		TwnCol.RunTweenOuts();
	}

	private void FireOffer()
	{
		// Offer and reward events are tagged with the lowercased class name, "revivemenu".
		EventManager.FireOffer(new OfferEventArgs(GetType().Name.ToLower()));
	}

	private void FireReward()
	{
		EventManager.FireReward(new RewardEventArgs(GetType().Name.ToLower()));
	}
}

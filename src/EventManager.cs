using UnityEngine;

/// <summary>
/// Event manager.
/// </summary>
public static class EventManager
{
	#region Generic EventManager

	/// <summary>
	/// Types callback for all generic event delegates.
	/// </summary>
	public delegate void GenericAction();

	/// <summary>
	/// The 3D touch event handler.
	/// </summary>
	public static event GenericAction On3dTouch;

	/// <summary>
	/// The on ante event handler.
	/// </summary>
	public static event GenericAction OnAnte;

	/// <summary>
	/// The avatar info event handler.
	/// </summary>
	public static event GenericAction OnAvatarInfo;

	/// <summary>
	/// The cloud save event handler.
	/// </summary>
	public static event GenericAction OnCloudSave;

	/// <summary>
	/// The on compete event handler.
	/// </summary>
	public static event GenericAction OnCompete;

	/// <summary>
	/// Credits popup event handler.
	/// </summary>
	public static event GenericAction OnCredits;

	/// <summary>
	/// The control dragstop event handler.
	/// </summary>
	public static event GenericAction OnDragStop;

	/// <summary>
	/// Visual FX Fanout event handler.
	/// </summary>
	public static event GenericAction OnFanout;

	/// <summary>
	/// The game event handler.
	/// </summary>
	public static event GenericAction OnGame;

	/// <summary>
	/// The game-over event handler.
	/// </summary>
	public static event GenericAction OnGameOver;

	/// <summary>
	/// When the app starts.
	/// </summary>
	public static event GenericAction OnIntro;

	/// <summary>
	/// The jump event handler.
	/// </summary>
	public static event GenericAction OnJump;

	/// <summary>
	/// The knockout event handler.
	/// </summary>
	public static event GenericAction OnKnockout;

	/// <summary>
	/// The main menu language event handler.
	/// </summary>
	public static event GenericAction OnLanguage;

	/// <summary>
	/// The mode menu event handler.
	/// </summary>
	public static event GenericAction OnModeMenu;

	/// <summary>
	/// The options event handler.
	/// </summary>
	public static event GenericAction OnOptions;

	/// <summary>
	/// The pause event handler.
	/// </summary>
	public static event GenericAction OnPause;

	/// <summary>
	/// The pre-play event handler.
	/// </summary>
	public static event GenericAction OnPrePlay;

	/// <summary>
	/// When transitioning into normal gameplay.
	/// </summary>
	public static event GenericAction OnPlay;

	/// <summary>
	/// The post-play event handler.
	/// </summary>
	public static event GenericAction OnPostPlay;

	/// <summary>
	/// Raised when the user elects to quit the application.
	/// </summary>
	public static event GenericAction OnQuit;

	/// <summary>
	/// The quit menu event handler.
	/// </summary>
	public static event GenericAction OnQuitMenu;

	/// <summary>
	/// Gamecenter record event handler.
	/// </summary>
	public static event GenericAction OnRecord;

	/// <summary>
	/// The restart event handler.
	/// </summary>
	public static event GenericAction OnRestart;

	/// <summary>
	/// The revive offer event handler.
	/// </summary>
	public static event GenericAction OnReviveOffer;

	/// <summary>
	/// The revive event handler.
	/// </summary>
	public static event GenericAction OnRevive;

	/// <summary>
	/// In-game share action event handler.
	/// </summary>
	public static event GenericAction OnShare;

	/// <summary>
	/// Social share event handler.
	/// </summary>
	public static event GenericAction OnShareSocial;

	/// <summary>
	/// The shop close event handler.
	/// </summary>
	public static event GenericAction OnShopClose;

	/// <summary>
	/// Game center/Google Games sign-in event handler.
	/// </summary>
	public static event GenericAction OnSignIn;

	/// <summary>
	/// Game center/Google Games signout event handler.
	/// </summary>
	public static event GenericAction OnSignOut;

	/// <summary>
	/// The stats event handler.
	/// </summary>
	public static event GenericAction OnStats;

	/// <summary>
	/// The stats total event handler.
	/// </summary>
	public static event GenericAction OnStatsTotal;

	/// <summary>
	/// The telpeort event handler.
	/// </summary>
	public static event GenericAction OnTeleport;

	/// <summary>
	/// Victory presentation event handler.
	/// </summary>
	public static event GenericAction OnVictory;

	/// <summary>
	/// Versus timer event handler.
	/// </summary>
	public static event GenericAction OnVsTimer;

	/// <summary>
	/// Avatar action.
	/// </summary>
	/// <param name="e">The avatar event arguments.</param>
	public delegate void AvatarAction(AvatarEventArgs e);

	/// <summary>
	/// Challenge action.
	/// </summary>
	/// <param name="e">The challenge event arguments.</param>
	public delegate void ChallengeAction(ChallengeEventArgs e);

	/// <summary>
	/// Chunk action.
	/// </summary>
	/// <param name="e">The chunk event arguments.</param>
	public delegate void ChunkAction(ChunkEventArgs e);

	/// <summary>
	/// Coin shower action.
	/// </summary>
	/// <param name="e">The coin shower event arguments.</param>
	public delegate void CoinShowerAction(CoinShowerEventArgs e);

	/// <summary>
	/// Detail action.
	/// </summary>
	/// <param name="e">The detail event arguments.</param>
	public delegate void DetailAction(DetailEventArgs e);

	/// <summary>
	/// Feedback action.
	/// </summary>
	/// <param name="e">The feedback event arguments.</param>
	public delegate void FeedbackAction(FeedbackEventArgs e);

	/// <summary>
	/// Foe action.
	/// </summary>
	/// <param name="e">The foe event arguments.</param>
	public delegate void FoeAction(FoeEventArgs e);

	/// <summary>
	/// Player knockout action.
	/// </summary>
	/// <param name="e">The knockout event arguments.</param>
	public delegate void KnockoutAction(KnockoutEventArgs e);

	/// <summary>
	/// Offer action.
	/// </summary>
	/// <param name="e">The offer event arguments.</param>
	public delegate void OfferAction(OfferEventArgs e);

	/// <summary>
	/// Offerwall action.
	/// </summary>
	/// <param name="e">The offerwall event arguments.</param>
	public delegate void OfferwallAction(OfferwallEventArgs e);

	/// <summary>
	/// Promo action.
	/// </summary>
	/// <param name="e">The promo event arguments.</param>
	public delegate void PromoAction(PromoEventArgs e);

	/// <summary>
	/// Matchmake action.
	/// </summary>
	/// <param name="e">The matchmake event arguments.</param>
	public delegate void MatchmakeAction(MatchmakeEventArgs e);

	/// <summary>
	/// Modal message action.
	/// </summary>
	/// <param name="e">The modal message event arguments.</param>
	public delegate void ModalMsgAction(ModalMsgEventArgs e);

	/// <summary>
	/// Modal message action that is code-closed.
	/// </summary>
	/// <param name="e">The modal message closed event arguments.</param>
	public delegate void ModalMsgClosedAction(ModalMsgClosedEventArgs e);

	/// <summary>
	/// Game mode action.
	/// </summary>
	/// <param name="e">The game mode event arguments.</param>
	public delegate void ModeAction(ModeEventArgs e);

	/// <summary>
	/// Mute action.
	/// </summary>
	/// <param name="e">The mute event arguments.</param>
	public delegate void MuteAction(MuteEventArgs e);

	/// <summary>
	/// Notify action.
	/// </summary>
	/// <param name="e">The notify event arguments.</param>
	public delegate void NotifyAction(NotifyEventArgs e);

	/// <summary>
	/// Permit action.
	/// </summary>
	/// <param name="e">The permit event arguments.</param>
	public delegate void PermitAction(PermitEventArgs e);

	/// <summary>
	/// Prize action.
	/// </summary>
	/// <param name="e">The prize event arguments.</param>
	public delegate void PrizeAction(PrizeEventArgs e);

	/// <summary>
	/// Purchased action.
	/// </summary>
	/// <param name="e">The purchased event arguments.</param>
	public delegate void PurchasedAction(PurchasedEventArgs e);

	/// <summary>
	/// The game Reward action.
	/// </summary>
	/// <param name="e">The Reward event arguments.</param>
	public delegate void RewardAction(RewardEventArgs e);

	/// <summary>
	/// Score update event delegate.
	/// </summary>
	/// <param name="e">The event arguments.</param>
	public delegate void ScoreAction(ScoreEventArgs e);

	/// <summary>
	/// Shield action.
	/// </summary>
	/// <param name="e">The shield event arguments.</param>
	public delegate void ShieldAction(ShieldEventArgs e);

	/// <summary>
	/// Shield consumed action.
	/// </summary>
	/// <param name="e">The shield consumed event arguments.</param>
	public delegate void ShieldConsumedAction(ShieldConsumedEventArgs e);

	/// <summary>
	/// Shield shower action.
	/// </summary>
	/// <param name="e">The shield shower event arguments.</param>
	public delegate void ShieldShowerAction(ShieldShowerEventArgs e);

	/// <summary>
	/// Shop action.
	/// </summary>
	/// <param name="e">The shop event arguments.</param>
	public delegate void ShopAction(ShopEventArgs e);

	/// <summary>
	/// Timescale action.
	/// </summary>
	/// <param name="e">The timescale event arguments.</param>
	public delegate void TimeScaleAction(TimeScaleEventArgs e);

	/// <summary>
	/// Unpause action.
	/// </summary>
	/// <param name="e">The unpause event arguments.</param>
	public delegate void UnpauseAction(UnpauseEventArgs e);

	/// <summary>
	/// Video ad action.
	/// </summary>
	/// <param name="e">The video ad event arguments.</param>
	public delegate void VideoEndAction(VideoEndEventArgs e);

	/// <summary>
	/// VS result action.
	/// </summary>
	/// <param name="e">The VS result event arguments.</param>
	public delegate void VsResultAction(VsResultEventArgs e);

	/// <summary>
	/// Waiting action.
	/// </summary>
	/// <param name="e">The waiting event arguments.</param>
	public delegate void WaitAction(WaitEventArgs e);

	/// <summary>
	/// The avatar event handler.
	/// </summary>
	public static event AvatarAction OnAvatar;

	/// <summary>
	/// The challenge event handler.
	/// </summary>
	public static event ChallengeAction OnChallenge;

	/// <summary>
	/// The chunk event handler.
	/// </summary>
	public static event ChunkAction OnChunk;

	/// <summary>
	/// The coin shower event handler.
	/// </summary>
	public static event CoinShowerAction OnCoinShower;

	/// <summary>
	/// The detail event handler.
	/// </summary>
	public static event DetailAction OnDetail;

	/// <summary>
	/// The feedback event handler.
	/// </summary>
	public static event FeedbackAction OnFeedback;

	/// <summary>
	/// The foe event handler.
	/// </summary>
	public static event FoeAction OnFoe;

	/// <summary>
	/// The detailed knockout event handler.
	/// </summary>
	public static event KnockoutAction OnKnockoutDetailed;

	/// <summary>
	/// The offer event handler.
	/// </summary>
	public static event OfferAction OnOffer;

	/// <summary>
	/// The offerwall event handler.
	/// </summary>
	public static event OfferwallAction OnOfferwall;

	/// <summary>
	/// The promo event handler.
	/// </summary>
	public static event PromoAction OnPromo;

	/// <summary>
	/// The matchmake event handler.
	/// </summary>
	public static event MatchmakeAction OnMatchmake;

	/// <summary>
	/// The modal message event handler.
	/// </summary>
	public static event ModalMsgAction OnModalMsg;

	/// <summary>
	/// The modal message closed event handler.
	/// </summary>
	public static event ModalMsgClosedAction OnModalMsgClosed;

	/// <summary>
	/// The game mode event handler.
	/// </summary>
	public static event ModeAction OnMode;

	/// <summary>
	/// The mute event handler.
	/// </summary>
	public static event MuteAction OnMute;

	/// <summary>
	/// The notify event handler.
	/// </summary>
	public static event NotifyAction OnNotify;

	/// <summary>
	/// The permit event handler.
	/// </summary>
	public static event PermitAction OnPermit;

	/// <summary>
	/// The purchased event handler.
	/// </summary>
	public static event PurchasedAction OnPurchased;

	/// <summary>
	/// The prize event handler.
	/// </summary>
	public static event PrizeAction OnPrize;

	/// <summary>
	/// The reward event handler.
	/// </summary>
	public static event RewardAction OnReward;

	/// <summary>
	/// The score event handler.
	/// </summary>
	public static event ScoreAction OnScore;

	/// <summary>
	/// The shield event handler.
	/// </summary>
	public static event ShieldAction OnShield;

	/// <summary>
	/// The shield consumed event handler.
	/// </summary>
	public static event ShieldConsumedAction OnShieldConsumed;

	/// <summary>
	/// The shield shower event handler.
	/// </summary>
	public static event ShieldShowerAction OnShieldShower;

	/// <summary>
	/// The shop event handler.
	/// </summary>
	public static event ShopAction OnShop;

	/// <summary>
	/// The timescale event handler.
	/// </summary>
	public static event TimeScaleAction OnTimeScale;

	/// <summary>
	/// The unpause event handler.
	/// </summary>
	public static event UnpauseAction OnUnpause;

	/// <summary>
	/// The video end event handler.
	/// </summary>
	public static event VideoEndAction OnVideoEnd;

	/// <summary>
	/// The VS result event handler.
	/// </summary>
	public static event VsResultAction OnVsResult;

	/// <summary>
	/// The wait event handler.
	/// </summary>
	public static event WaitAction OnWait;

	/// <summary>
	/// Fires the on 3d touch.
	/// </summary>
	public static void Fire3dTouch() { if (On3dTouch != null) { On3dTouch(); } }

	/// <summary>
	/// Fires the on ante.
	/// </summary>
	public static void FireAnte() { if (OnAnte != null) { OnAnte(); } }

	/// <summary>
	/// Fires the on avatar.
	/// </summary>
	/// <param name="e">The avatar event arguments.</param>
	public static void FireAvatar(AvatarEventArgs e) { if (OnAvatar != null) { OnAvatar(e); } }

	/// <summary>
	/// Fires the avatar info.
	/// </summary>
	public static void FireAvatarInfo() { if (OnAvatarInfo != null) { OnAvatarInfo(); } }

	/// <summary>
	/// Fires the on Challenge.
	/// </summary>
	/// <param name="e">The Challenge event arguments.</param>
	public static void FireChallenge(ChallengeEventArgs e) { if (OnChallenge != null) { OnChallenge(e); } }

	/// <summary>
	/// Fires the on chunk.
	/// </summary>
	/// <param name="e">The event arguments.</param>
	public static void FireChunk(ChunkEventArgs e) { if (OnChunk != null) { OnChunk(e); } }

	/// <summary>
	/// Fires the cloud save.
	/// </summary>
	public static void FireCloudSave() { if (OnCloudSave != null) { OnCloudSave(); } }

	/// <summary>
	/// Fires the on coin shower.
	/// </summary>
	/// <param name="e">The coin shower event arguments.</param>
	public static void FireCoinShower(CoinShowerEventArgs e) { if (OnCoinShower != null) { OnCoinShower(e); } }

	/// <summary>
	/// Fires the on compete.
	/// </summary>
	public static void FireCompete() { if (OnCompete != null) { OnCompete(); } }

	/// <summary>
	/// Fires the credits related event.
	/// </summary>
	public static void FireCredits() { if (OnCredits != null) { OnCredits(); } }

	/// <summary>
	/// Fires the on detail.
	/// </summary>
	/// <param name="e">The detail event arguments.</param>
	public static void FireDetail(DetailEventArgs e) { if (OnDetail != null) { OnDetail(e); } }

	/// <summary>
	/// Fires the on drag stop.
	/// </summary>
	public static void FireDragStop() { if (OnDragStop != null) { OnDragStop(); } }

	/// <summary>
	/// Fires the on fanout.
	/// </summary>
	public static void FireFanout() { if (OnFanout != null) { OnFanout(); } }

	/// <summary>
	/// Fires the on feedback.
	/// </summary>
	/// <param name="e">The feedback event arguments.</param>
	public static void FireFeedback(FeedbackEventArgs e) { if (OnFeedback != null) { OnFeedback(e); } }

	/// <summary>
	/// Fires the on Foe.
	/// </summary>
	/// <param name="e">The Foe event arguments.</param>
	public static void FireFoe(FoeEventArgs e) { if (OnFoe != null) { OnFoe(e); } }

	/// <summary>
	/// Fires the on Game.
	/// </summary>
	public static void FireGame() { if (OnGame != null) { OnGame(); } }

	/// <summary>
	/// Fires the game over.
	/// </summary>
	public static void FireGameOver() { if (OnGameOver != null) { OnGameOver(); } }

	/// <summary>
	/// Fires the intro.
	/// </summary>
	public static void FireIntro() { if (OnIntro != null) { OnIntro(); } }

	/// <summary>
	/// Fires the on jump.
	/// </summary>
	public static void FireJump() { if (OnJump != null) { OnJump(); } }

	/// <summary>
	/// Fires the on knockout.
	/// </summary>
	public static void FireKnockout() { if (OnKnockout != null) { OnKnockout(); } }

	/// <summary>
	/// Fires the knockout detailed.
	/// </summary>
	public static void FireKnockoutDetailed(KnockoutEventArgs e) { if (OnKnockoutDetailed != null) { OnKnockoutDetailed(e); } }

	/// <summary>
	/// Fires the on Language.
	/// </summary>
	public static void FireLanguage() { if (OnLanguage != null) { OnLanguage(); } }

	/// <summary>
	/// Fires the on matchmake.
	/// </summary>
	/// <param name="e">The matchmake event arguments.</param>
	public static void FireMatchmake(MatchmakeEventArgs e) { if (OnMatchmake != null) { OnMatchmake(e); } }

	/// <summary>
	/// Fires the on modal message.
	/// </summary>
	/// <param name="e">The modal message event arguments.</param>
	public static void FireModalMsg(ModalMsgEventArgs e) { if (OnModalMsg != null) { OnModalMsg(e); } }

	/// <summary>
	/// Fires the on modal message closed.
	/// </summary>
	/// <param name="e">The modal message closed event arguments.</param>
	public static void FireModalMsgClosed(ModalMsgClosedEventArgs e) { if (OnModalMsgClosed != null) { OnModalMsgClosed(e); } }

	/// <summary>
	/// Fires the mode menu event.
	/// </summary>
	public static void FireModeMenu() { if (OnModeMenu != null) { OnModeMenu(); } }

	/// <summary>
	/// Fires the game mode event.
	/// </summary>
	/// <param name="e">The mode event arguments.</param>
	public static void FireMode(ModeEventArgs e) { if (OnMode != null) { OnMode(e); } }

	/// <summary>
	/// Fires the on Mute.
	/// </summary>
	/// <param name="e">The Mute event arguments.</param>
	public static void FireMute(MuteEventArgs e) { if (OnMute != null) { OnMute(e); } }

	/// <summary>
	/// Fires the on notify.
	/// </summary>
	/// <param name="e">The notify event arguments.</param>
	public static void FireNotify(NotifyEventArgs e) { if (OnNotify != null) { OnNotify(e); } }

	/// <summary>
	/// Fires the on Offer.
	/// </summary>
	/// <param name="e">The Offer event arguments.</param>
	public static void FireOffer(OfferEventArgs e) { if (OnOffer != null) { OnOffer(e); } }

	/// <summary>
	/// Fires the on offerwall.
	/// </summary>
	/// <param name="e">The offerwall event arguments.</param>
	public static void FireOfferwall(OfferwallEventArgs e) { if (OnOfferwall != null) { OnOfferwall(e); } }

	/// <summary>
	/// Fires the on Options.
	/// </summary>
	public static void FireOptions() { if (OnOptions != null) { OnOptions(); } }

	/// <summary>
	/// Fires the pause event.
	/// </summary>
	public static void FirePause() { if (OnPause != null) { OnPause(); } }

	/// <summary>
	/// Fires the permit event.
	/// </summary>
	/// <param name="e">The permit event arguments.</param>
	public static void FirePermit(PermitEventArgs e) { if (OnPermit != null) { OnPermit(e); } }

	/// <summary>
	/// Fires the pre-play event.
	/// </summary>
	public static void FirePrePlay() { if (OnPrePlay != null) { OnPrePlay(); } }

	/// <summary>
	/// Fires the on promo.
	/// </summary>
	/// <param name="e">The promo event arguments.</param>
	public static void FirePromo(PromoEventArgs e) { if (OnPromo != null) { OnPromo(e); } }

	/// <summary>
	/// Fires the play event.
	/// </summary>
	public static void FirePlay() { if (OnPlay != null) { OnPlay(); } }

	/// <summary>
	/// Fires the post-play event.
	/// </summary>
	public static void FirePostPlay() { if (OnPostPlay != null) { OnPostPlay(); } }

	/// <summary>
	/// Fires the on prize.
	/// </summary>
	/// <param name="e">The prize event arguments.</param>
	public static void FirePrize(PrizeEventArgs e) { if (OnPrize != null) { OnPrize(e); } }

	/// <summary>
	/// Fires the purchased event.
	/// </summary>
	/// <param name="e">The purchased event arguments.</param>
	public static void FirePurchased(PurchasedEventArgs e) { if (OnPurchased != null) { OnPurchased(e); } }

	/// <summary>
	/// Fires the quit event.
	/// </summary>
	public static void FireQuit() { if (OnQuit != null) { OnQuit(); } }

	/// <summary>
	/// Fires the on quit menu.
	/// </summary>
	public static void FireQuitMenu() { if (OnQuitMenu != null) { OnQuitMenu(); } }

	/// <summary>
	/// Fires the on record.
	/// </summary>
	public static void FireRecord() { if (OnRecord != null) { OnRecord(); } }

	/// <summary>
	/// Fires the restart event.
	/// </summary>
	public static void FireRestart() { if (OnRestart != null) { OnRestart(); } }

	/// <summary>
	/// Fires the reward event.
	/// </summary>
	/// <param name="e">The reward event arguments.</param>
	public static void FireReward(RewardEventArgs e) { if (OnReward != null) { OnReward(e); } }

	/// <summary>
	/// Fires the revive offer event.
	/// </summary>
	public static void FireReviveOffer() { if (OnReviveOffer != null) { OnReviveOffer(); } }

	/// <summary>
	/// Fires the on revive.
	/// </summary>
	public static void FireRevive() { if (OnRevive != null) { OnRevive(); } }

	/// <summary>
	/// Fires the score event.
	/// </summary>
	/// <param name="e">The score event arguments.</param>
	public static void FireScore(ScoreEventArgs e) { if (OnScore != null) { OnScore(e); } }

	/// <summary>
	/// Fires the share event.
	/// </summary>
	public static void FireShare() { if (OnShare != null) { OnShare(); } }

	/// <summary>
	/// Fires the share via services event.
	/// </summary>
	public static void FireShareSocial() { if (OnShareSocial != null) { OnShareSocial(); } }

	/// <summary>
	/// Fires the on Shield.
	/// </summary>
	/// <param name="e">The Shield event arguments.</param>
	public static void FireShield(ShieldEventArgs e) { if (OnShield != null) { OnShield(e); } }

	/// <summary>
	/// Fires the on Shield Consumed.
	/// </summary>
	/// <param name="e">The Shield Consumed event arguments.</param>
	public static void FireShieldConsumed(ShieldConsumedEventArgs e) { if (OnShieldConsumed != null) { OnShieldConsumed(e); } }

	/// <summary>
	/// Fires the on Shield Shower.
	/// </summary>
	/// <param name="e">The Shield shower event arguments.</param>
	public static void FireShieldShower(ShieldShowerEventArgs e) { if (OnShieldShower != null) { OnShieldShower(e); } }

	/// <summary>
	/// Fires the shop event.
	/// </summary>
	/// <param name="e">The shop event arguments.</param>
	public static void FireShop(ShopEventArgs e) { if (OnShop != null) { OnShop(e); } }

	/// <summary>
	/// Fires the shop close related event.
	/// </summary>
	public static void FireShopClose() { if (OnShopClose != null) { OnShopClose(); } }

	/// <summary>
	/// Fires the sign in event.
	/// </summary>
	public static void FireSignIn() { if (OnSignIn != null) { OnSignIn(); } }

	/// <summary>
	/// Fires the sign out event.
	/// </summary>
	public static void FireSignOut() { if (OnSignOut != null) { OnSignOut(); } }

	/// <summary>
	/// Fires the stats event.
	/// </summary>
	public static void FireStats() { if (OnStats != null) { OnStats(); } }

	/// <summary>
	/// Fire stat total related information to update HUD.
	/// </summary>
	public static void FireStatsTotal() { if (OnStatsTotal != null) { OnStatsTotal(); } }

	/// <summary>
	/// Fires the on teleport.
	/// </summary>
	public static void FireTeleport() { if (OnTeleport != null) { OnTeleport(); } }

	/// <summary>
	/// Fires the timescale event.
	/// </summary>
	/// <param name="e">The timescale event arguments.</param>
	public static void FireTimeScale(TimeScaleEventArgs e) { if (OnTimeScale != null) { OnTimeScale(e); } }

	/// <summary>
	/// Fires the unpause event.
	/// </summary>
	/// <param name="e">The unpause event arguments.</param>
	public static void FireUnpause(UnpauseEventArgs e) { if (OnUnpause != null) { OnUnpause(e); } }

	/// <summary>
	/// Fires the victory event.
	/// </summary>
	public static void FireVictory() { if (OnVictory != null) { OnVictory(); } }

	/// <summary>
	/// Fires the video end event.
	/// </summary>
	/// <param name="e">The video end event arguments.</param>
	public static void FireVideoEnd(VideoEndEventArgs e) { if (OnVideoEnd != null) { OnVideoEnd(e); } }

	/// <summary>
	/// Fires the VS result event.
	/// </summary>
	/// <param name="e">The VS result event arguments.</param>
	public static void FireVsResult(VsResultEventArgs e) { if (OnVsResult != null) { OnVsResult(e); } }

	/// <summary>
	/// Updates the VS timer.
	/// </summary>
	public static void FireVsTimer() { if (OnVsTimer != null) { OnVsTimer(); } }

	/// <summary>
	/// Fires the wait event.
	/// </summary>
	/// <param name="e">The wait event arguments.</param>
	public static void FireWait(WaitEventArgs e) { if (OnWait != null) { OnWait(e); } }
	#endregion
}

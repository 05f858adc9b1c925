/*
 * Subscribes to EventManager events and, for most of them, instantiates a menu prefab as a new
 * child of this canvas. Menus push UnityEvents onto a static back stack. Escape pops that stack
 * newest first and skips any entry whose targets are gone or inactive. The same liveness check
 * decides whether a single touch on the main menu may start a run. Starting a run is a coroutine
 * that fires the pre-play, play, post-play, intro and game events in turn, and the Starting and
 * InGame flags stop a second start and a repeated game event. Pausing saves the time scale and
 * restores it on unpause.
 */
using System.Collections;
using System.Collections.Generic;
using Crystal;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// The main canvas: opens each menu when its event fires, keeps the back button's stack, pauses
/// the game, and takes a touch on the main menu through the run's start to the game.
/// </summary>
public class MainCanvas : MonoBehaviour
{
	#region Fields
	[SerializeField] private GameObject PfbMainMenu;
	[SerializeField] private GameObject PfbModeMenu;
	[SerializeField] private GameObject PfbOptionsMenu;
	[SerializeField] private GameObject PfbLanguageMenu;
	[SerializeField] private GameObject PfbStatsMenu;
	[SerializeField] private GameObject PfbDebug3dTouchMenu;
	[SerializeField] private GameObject PfbModalMsgMenu;
	[SerializeField] private GameObject PfbWaitMenu;
	[SerializeField] private GameObject PfbPromoMenu;
	[SerializeField] private GameObject PfbQuitMenu;
	[SerializeField] private GameObject PfbPauseMenu;
	[SerializeField] private GameObject PfbPlayLoad;
	[SerializeField] private GameObject PfbGameMenu;
	[SerializeField] private GameObject PfbTutorial;
	[SerializeField] private GameObject PfbIntroMenu;
	[SerializeField] private GameObject PfbKnockoutMenu;
	[SerializeField] private GameObject PfbReviveMenu;
	[SerializeField] private GameObject PfbGameOverMenu;
	[SerializeField] private GameObject PfbPrizeMenu;
	[SerializeField] private GameObject PfbShareMenu;
	[SerializeField] private GameObject PfbChallengeMenu;
	[SerializeField] private GameObject PfbFeedbackMenu;
	[SerializeField] private GameObject PfbAnteMenu;
	[SerializeField] private GameObject PfbVsTimerMenu;
	[SerializeField] private GameObject PfbVsResultMenu;
	/// <summary>
	/// Seconds of the intro before the game starts, unless it is skipped.
	/// </summary>
	[SerializeField] private float IntroTime = 2.5f;

	/// <summary>
	/// Static so menus can push through PushBackMenu without a reference to the canvas; Awake
	/// clears it because a static list keeps its entries when a new canvas instance is created.
	/// </summary>
	private static readonly List<UnityEvent> BackStack = new List<UnityEvent>();

	/// <summary>
	/// From the run's start to its end.
	/// </summary>
	public static bool IsGameplay { get; private set; }
	/// <summary>
	/// OnPause and OnUnpause each check this first, so a repeated pause or unpause event does
	/// nothing.
	/// </summary>
	public static bool IsPaused { get; private set; }

	/// <summary>
	/// Null from the moment a run starts until a restart reopens the main menu; Update and Back
	/// treat null as the main menu not showing.
	/// </summary>
	private GameObject MnuMain;
	private GameObject MnuPause;
	/// <summary>
	/// If the scale was 0.5 when the pause began, unpausing sets it back to 0.5 rather than to 1.
	/// </summary>
	private float ScaleBeforePause = 1f;
	/// <summary>
	/// True for the whole of RunStart, so Play and the touch start cannot begin a second run.
	/// </summary>
	private bool Starting;
	/// <summary>
	/// Set when the game event fires, so RunStart does not fire it a second time if something else
	/// fired it during the intro.
	/// </summary>
	private bool InGame;
	#endregion

	#region MonoBehaviour
	private void Awake()
	{
		// Static state is reset here so values left by an earlier canvas instance do not carry
		// over.
		BackStack.Clear();
		IsGameplay = false;
		IsPaused = false;
	}

	private void Start()
	{
		OpenMainMenu();
	}

	private void OnEnable()
	{
		// Each subscription here has a matching removal in OnDisable, and a new menu event needs
		// both.
		EventManager.OnModeMenu += OnModeMenu;
		EventManager.OnOptions += OnOptions;
		EventManager.OnLanguage += OnLanguage;
		EventManager.OnStats += OnStats;
		EventManager.On3dTouch += On3dTouch;
		EventManager.OnCredits += OnCredits;
		EventManager.OnAvatarInfo += OnAvatarInfo;
		EventManager.OnModalMsg += OnModalMsg;
		EventManager.OnWait += OnWait;
		EventManager.OnPromo += OnPromo;
		EventManager.OnQuitMenu += OnQuitMenu;
		EventManager.OnPause += OnPause;
		EventManager.OnUnpause += OnUnpause;
		EventManager.OnPrePlay += OnPrePlay;
		EventManager.OnIntro += OnIntro;
		EventManager.OnGame += OnGame;
		EventManager.OnKnockout += OnKnockout;
		EventManager.OnReviveOffer += OnReviveOffer;
		EventManager.OnGameOver += OnGameOver;
		EventManager.OnRestart += OnRestart;
		EventManager.OnPrize += OnPrize;
		EventManager.OnShare += OnShare;
		EventManager.OnChallenge += OnChallenge;
		EventManager.OnFeedback += OnFeedback;
		EventManager.OnAnte += OnAnte;
		EventManager.OnVsTimer += OnVsTimer;
		EventManager.OnVsResult += OnVsResult;
	}

	private void OnDisable()
	{
		EventManager.OnModeMenu -= OnModeMenu;
		EventManager.OnOptions -= OnOptions;
		EventManager.OnLanguage -= OnLanguage;
		EventManager.OnStats -= OnStats;
		EventManager.On3dTouch -= On3dTouch;
		EventManager.OnCredits -= OnCredits;
		EventManager.OnAvatarInfo -= OnAvatarInfo;
		EventManager.OnModalMsg -= OnModalMsg;
		EventManager.OnWait -= OnWait;
		EventManager.OnPromo -= OnPromo;
		EventManager.OnQuitMenu -= OnQuitMenu;
		EventManager.OnPause -= OnPause;
		EventManager.OnUnpause -= OnUnpause;
		EventManager.OnPrePlay -= OnPrePlay;
		EventManager.OnIntro -= OnIntro;
		EventManager.OnGame -= OnGame;
		EventManager.OnKnockout -= OnKnockout;
		EventManager.OnReviveOffer -= OnReviveOffer;
		EventManager.OnGameOver -= OnGameOver;
		EventManager.OnRestart -= OnRestart;
		EventManager.OnPrize -= OnPrize;
		EventManager.OnShare -= OnShare;
		EventManager.OnChallenge -= OnChallenge;
		EventManager.OnFeedback -= OnFeedback;
		EventManager.OnAnte -= OnAnte;
		EventManager.OnVsTimer -= OnVsTimer;
		EventManager.OnVsResult -= OnVsResult;
	}

	/// <summary>
	/// The back button, and a touch on the main menu with nothing open over it.
	/// </summary>
	private void Update()
	{
		// On Android the back button arrives as KeyCode.Escape.
		if (Input.GetKeyDown(KeyCode.Escape))
			Back();

		// A run starts only when the main menu is open, no run is starting, no live back entry
		// exists, exactly one touch is present and it began this frame, and the touch is not over
		// a GUI element.
		if (MnuMain != null && !Starting && LiveBackCount() == 0 && Input.touchCount == 1 &&
			Input.GetTouch(0).phase == TouchPhase.Began && !XInput.IsGuiSelected())
		{
			// In Versus mode the touch opens the ante menu instead of starting the run directly.
			if (Settings.Mode == GameMode.Versus)
				EventManager.FireAnte();
			else
				Play();
		}
	}
	#endregion

	#region Back
	public static void PushBackMenu(UnityEvent evt)
	{
		BackStack.Add(evt);
	}

	public static void ClearBackMenu()
	{
		BackStack.Clear();
	}

	/// <summary>
	/// Invokes the newest back action whose menu is still open; with none at the main menu, offers
	/// to quit.
	/// </summary>
	private void Back()
	{
		// Popped entries are removed whether or not they are live. With a stack of [A live, B
		// dead], B is dropped and then A is invoked.
		while (BackStack.Count > 0)
		{
			UnityEvent evt = BackStack[BackStack.Count - 1];
			BackStack.RemoveAt(BackStack.Count - 1);
			if (IsLive(evt))
			{
				evt.Invoke();
				return;
			}
		}
		// Reached only when no live entry remained; outside the main menu, for example during a
		// run, nothing happens.
		if (MnuMain != null)
			EventManager.FireQuitMenu();
	}

	private static bool IsLive(UnityEvent evt)
	{
		// Every persistent target's GameObject must exist and be active. A target that is neither
		// a Component nor a GameObject gives null and counts as dead. An event with no persistent
		// listeners counts as live, and listeners added at runtime are not checked.
		for (int i = 0; i < evt.GetPersistentEventCount(); i++)
		{
			Object target = evt.GetPersistentTarget(i);
			// Unity's overloaded equality makes a destroyed object compare equal to null, so
			// destroyed menus count as dead.
			GameObject go = target is Component ? ((Component)target).gameObject : target as GameObject;
			if (go == null || !go.activeInHierarchy)
				return false;
		}
		return true;
	}

	private static int LiveBackCount()
	{
		// Counts live entries without removing the dead ones, unlike Back.
		return BackStack.FindAll(IsLive).Count;
	}
	#endregion

	#region Menus
	private GameObject Open(GameObject pfb)
	{
		// worldPositionStays false keeps the prefab's own local layout under the canvas.
		return Instantiate(pfb, transform, false);
	}

	private void OpenMainMenu()
	{
		MnuMain = Open(PfbMainMenu);
		Avatars.FireNewSelection();
	}

	private void OnModeMenu() { Open(PfbModeMenu); }
	private void OnOptions() { Open(PfbOptionsMenu); }
	private void OnLanguage() { Open(PfbLanguageMenu); }
	private void OnStats() { Open(PfbStatsMenu); }
	private void On3dTouch() { Open(PfbDebug3dTouchMenu); }
	private void OnQuitMenu() { Open(PfbQuitMenu); }
	private void OnShare() { Open(PfbShareMenu); }
	private void OnAnte() { Open(PfbAnteMenu); }
	private void OnVsTimer() { Open(PfbVsTimerMenu); }

	private void OnVsResult(VsResultEventArgs e)
	{
		VsResultMenu menu = Open(PfbVsResultMenu).GetComponent<VsResultMenu>();
		menu.DisplayResult(e.WinnerId, e.Pot);
		menu.DisplayReward();
	}

	private void OnCredits()
	{
		// True marks the title and body as localisation keys, which OnModalMsg passes to SetKeys.
		EventManager.FireModalMsg(new ModalMsgEventArgs(true, "Credits", "CreditsBody"));
	}

	/// <summary>
	/// The active avatar's info, with its store link for this platform.
	/// </summary>
	private void OnAvatarInfo()
	{
		AvatarDef def = Avatars.GetActiveDefinition();
		// False because the text is already localised here; the store link is appended unlocalised
		// on a new line.
		EventManager.FireModalMsg(new ModalMsgEventArgs(false, Loc.Get(def.Name), Loc.Get(def.Info) + "\n" + def.GetLink()));
	}

	private void OnModalMsg(ModalMsgEventArgs e)
	{
		ModalMsgMenu menu = Open(PfbModalMsgMenu).GetComponent<ModalMsgMenu>();
		if (e.Localised)
			menu.SetKeys(e.Title, e.Body);
		else
			menu.SetText(e.Title, e.Body);
		menu.SetId(e.Id);
	}

	/// <summary>
	/// Only showing is done here; the overlay closes itself on the matching event.
	/// </summary>
	private void OnWait(WaitEventArgs e)
	{
		// Events with Enable false are ignored here.
		if (e.Enable)
			Open(PfbWaitMenu).GetComponent<WaitMenu>().Set(e.Id, e.LocKey);
	}

	private void OnPromo(PromoEventArgs e)
	{
		Open(PfbPromoMenu).GetComponent<PromoMenu>().Populate(e.Items);
	}

	private void OnFeedback(FeedbackEventArgs e)
	{
		if (e.State == FeedbackState.Open)
			Open(PfbFeedbackMenu);
	}

	private void OnChallenge(ChallengeEventArgs e)
	{
		Open(PfbChallengeMenu).GetComponent<ChallengeMenu>().Set(e.Type, e.LogicalLevelId);
	}

	private void OnPrize(PrizeEventArgs e)
	{
		if (e.Open)
			Open(PfbPrizeMenu);
	}
	#endregion

	#region Pause
	private void OnPause()
	{
		if (IsPaused)
			return;
		IsPaused = true;
		MnuPause = Open(PfbPauseMenu);
		// The scale is read before it is set to 0, so the event carries both the old and the new
		// scale.
		ScaleBeforePause = TimeScale.Get();
		TimeScale.Set(0f);
		EventManager.FireTimeScale(new TimeScaleEventArgs(ScaleBeforePause, 0f));
	}

	private void OnUnpause(UnpauseEventArgs e)
	{
		if (!IsPaused)
			return;
		IsPaused = false;
		Destroy(MnuPause);
		TimeScale.Set(ScaleBeforePause);
		EventManager.FireTimeScale(new TimeScaleEventArgs(0f, ScaleBeforePause));
	}
	#endregion

	#region Run
	/// <summary>
	/// Pre-play, play (the main menu gives way to the game menu and the tutorial), post-play, the
	/// intro, then the game when the intro ends or is skipped.
	/// </summary>
	public void Play()
	{
		if (!Starting)
			StartCoroutine(RunStart());
	}

	private IEnumerator RunStart()
	{
		Starting = true;
		InGame = false;
		EventManager.FirePrePlay();
		// One frame passes after pre-play so its listeners, including the loading overlay opened
		// by OnPrePlay, act before the main menu is deactivated.
		yield return null;

		if (MnuMain != null)
			MnuMain.GetComponent<MainMenu>().Deactivate();
		// Clearing this stops Update from starting another run and stops Back from offering to
		// quit.
		MnuMain = null;
		IsGameplay = true;
		Open(PfbGameMenu);
		Open(PfbTutorial);
		EventManager.FirePlay();
		yield return new WaitForSeconds(0.5f);

		EventManager.FirePostPlay();
		EventManager.FireIntro();
		yield return new WaitForSeconds(IntroTime);

		if (!InGame)
			EventManager.FireGame();
		// Cleared only here, so with the default IntroTime Play is ignored for about three
		// seconds: one frame, plus 0.5, plus 2.5.
		Starting = false;
	}

	private void OnPrePlay() { Open(PfbPlayLoad); }

	private void OnIntro() { Open(PfbIntroMenu); }

	private void OnGame() { InGame = true; }
	private void OnKnockout() { Open(PfbKnockoutMenu); }
	private void OnReviveOffer() { Open(PfbReviveMenu); }

	private void OnGameOver()
	{
		// The game over menu opens with gameplay already marked as ended; a restart also clears
		// the flag.
		IsGameplay = false;
		Open(PfbGameOverMenu);
	}

	private void OnRestart()
	{
		IsGameplay = false;
		// Back entries pushed by the run's menus are dropped before the main menu reopens.
		ClearBackMenu();
		OpenMainMenu();
	}
	#endregion
}

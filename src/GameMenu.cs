/*
 * In-game HUD that shows the pause, versus and scream panels according to mode. It keeps the back
 * action registered during gameplay, clears it on knockout, restores it on revive, and destroys
 * itself on restart.
 */
using UnityEngine;
using UnityEngine.UI;
using Crystal;

public class GameMenu : BackMenu
{
    /// <summary>
    /// Static, so the scream slider position carries over to later GameMenu instances.
    /// </summary>
    static float SldValue = 1f;

    [SerializeField] GameObject PnlVersus;
    [SerializeField] GameObject PnlPause;
    [SerializeField] AudioSource AudPause;
    [SerializeField] GameObject PnlScream;
    [SerializeField] Slider SldScream;

    #region MonoBehaviour
    protected override void Awake() {
        // Versus mode skips back-action registration, as OnUnpause does.
        if(Settings.Mode != GameMode.Versus) {
            base.Awake();
        }
        SldScream.value = SldValue;
    }

    void OnEnable() {
        EventManager.OnUnpause += OnUnpause;
        EventManager.OnKnockout += TransitionToGameOver;
        EventManager.OnRevive += OnRevive;
        EventManager.OnRestart += Deactivate;
    }

    void OnDisable() {
        EventManager.OnUnpause -= OnUnpause;
        EventManager.OnKnockout -= TransitionToGameOver;
        EventManager.OnRevive -= OnRevive;
        EventManager.OnRestart -= Deactivate;
    }

    void Deactivate() {
        Destroy(gameObject);
    }

    void Start() {
        //Control which sub-panel to hide
        if(Settings.Mode != GameMode.Scream) {
            PnlScream.SetActive(false);
        }
        if(Settings.Mode == GameMode.Versus) {
            PnlPause.SetActive(false);
        } else if(Settings.Mode != GameMode.Versus) {
            PnlVersus.SetActive(false);
        }
    }

    public void ClkPause() {
        AudioWrap.Play(AudCat.Sfx, AudPause, AudPause.clip);
        EventManager.FirePause();
    }
    #endregion

    #region Event
    void OnUnpause(UnpauseEventArgs e) {
        //Pointless in vs. mode for both players
        if(e.IsGameplay && Settings.Mode != GameMode.Versus) {
            // Re-registers the back action after each gameplay unpause.
            PushBackMenu();
        }
    }

    void OnApplicationPause(bool pauseStatus) {
        // Backgrounding the app during unpaused gameplay pauses the game, except in Versus.
        if(pauseStatus && !MainCanvas.IsPaused && MainCanvas.IsGameplay && Settings.Mode != GameMode.Versus) {
            EventManager.FirePause();
        }
    }

    void TransitionToGameOver() {
        PnlPause.SetActive(false);
        PnlScream.SetActive(false);
        // Clears the back stack for game over; OnRevive pushes the back action again.
        MainCanvas.ClearBackMenu();
    }

    void OnRevive() {
        PnlPause.SetActive(true);
        if(Settings.Mode == GameMode.Scream) {
            PnlScream.SetActive(true);
        }
        PushBackMenu();
    }

    public void ClkScream() {
        // Stored before it is applied, so the next menu's Awake restores the same slider value.
        SldValue = SldScream.value;
        Scream.SetSensitivity(SldValue);
    }
    #endregion
}

/*
 * Main menu that keeps the title at a landscape or portrait height every frame and shows the
 * selected mode's icon with its high score or challenge progress. It also shows either the avatar
 * info button or the promo button with an unrewarded count. Avatar, mode and reward events refresh
 * these, and its buttons only fire events.
 */
using UnityEngine;
using UnityEngine.UI;
using Crystal;

public class MainMenu : MonoBehaviour
{
    #region Fields
    Camera CamMain;

    [SerializeField] RectTransform TfmTitle;
    [SerializeField] float TitleLandY;
    [SerializeField] float TitlePortY;
    [SerializeField] Image ImgMode;
    [SerializeField] LocText LocMode;
    [SerializeField] Sprite SprEndless;
    [SerializeField] Sprite SprChallenge;
    [SerializeField] Sprite SprScream;
    [SerializeField] Sprite SprVersus;
    [SerializeField] Button BtnInfo;
    [SerializeField] Button BtnPromo;
    [SerializeField] Text TxtPromo;
    #endregion

    #region MonoBehaviour
    void Awake() {
        CamMain = GameObject.FindWithTag("MainCamera").GetComponent<Camera>();
    }

    void Start() {
        SetMode(Settings.Mode);
        RefreshContextButtons(Avatars.GetActiveDefinition());
        RefreshPromoCount();
    }

    void OnEnable() {
        EventManager.OnAvatar += OnAvatar;
        EventManager.OnMode += OnMode;
        EventManager.OnReward += OnReward;
    }

    void OnDisable() {
        EventManager.OnAvatar -= OnAvatar;
        EventManager.OnMode -= OnMode;
        EventManager.OnReward -= OnReward;
    }

    public void Deactivate() {
        Destroy(gameObject);
    }

    void Update() {
        PositionTitle();
    }

    void PositionTitle() {
        if(IsLandscape()) {
            // Writes only when the height differs, so the RectTransform is touched only when the
            // orientation changes.
            if(TfmTitle.anchoredPosition.y != TitleLandY) {
                TfmTitle.anchoredPosition = new Vector2(TfmTitle.anchoredPosition.x, TitleLandY);
            }
        } else if(IsPortrait()) {
            if(TfmTitle.anchoredPosition.y != TitlePortY) {
                TfmTitle.anchoredPosition = new Vector2(TfmTitle.anchoredPosition.x, TitlePortY);
            }
        }
    }
    #endregion

    bool IsLandscape() {
        // Aspect is width over height, so 1920 by 1080 gives about 1.78 (landscape), while a
        // square view gives 1.0 and counts as portrait.
        return CamMain.aspect > 1f;
    }

    bool IsPortrait() {
        return CamMain.aspect <= 1f;
    }

    void SetMode(GameMode m) {
        switch(m) {
            case GameMode.Endless:
                ImgMode.sprite = SprEndless;
                LocMode.SetKeyVars("HighScore", Score.GetHighScore(m));
                break;
            case GameMode.Challenge:
                ImgMode.sprite = SprChallenge;
                // Challenge shows level progress rather than a high score; every other handled
                // mode shows Score's high score for that mode.
                LocMode.SetKeyVars("ChLevel", Challenge.GetProgress());
                break;
            case GameMode.Scream:
                ImgMode.sprite = SprScream;
                LocMode.SetKeyVars("HighScore", Score.GetHighScore(m));
                break;
            case GameMode.Versus:
                ImgMode.sprite = SprVersus;
                LocMode.SetKeyVars("HighScore", Score.GetHighScore(m));
                break;
            default:
                LogWrap.LogError("Unhandled mode in main menu mode select button: " + m);
                break;
        }
    }

    #region Event
    public void ClkFanout() {
        EventManager.FireFanout();
    }

    public void ClkMode() {
        EventManager.FireModeMenu();
    }

    void OnMode(ModeEventArgs e) {
        SetMode(e.Mode);
    }

    void RefreshContextButtons(AvatarDef def) {
        //Show appropriate context buttons
        if(string.IsNullOrEmpty(def.Info)) {
            BtnInfo.gameObject.SetActive(false);
            BtnPromo.gameObject.SetActive(Promo.IsReady());
        } else {
            BtnInfo.gameObject.SetActive(true);
            BtnPromo.gameObject.SetActive(false);
        }
    }

    void RefreshPromoCount() {
        // Depends on RefreshContextButtons running first, since a hidden promo button skips the
        // count; Start and OnAvatar keep that order.
        if(BtnPromo.gameObject.activeInHierarchy) {
            int count = Promo.GetUnrewardedCount();
            // A zero count clears the badge text instead of showing 0.
            TxtPromo.text = count > 0 ? count.ToString() : string.Empty;
        }
    } 

    void OnAvatar(AvatarEventArgs e) {
        RefreshContextButtons(e.Definition);
        RefreshPromoCount();
    }

    void OnReward(RewardEventArgs e) {
        // Only rewards from the exact, case-sensitive source "promo" refresh the badge.
        if(e.Source.Equals("promo", System.StringComparison.Ordinal)) {
            RefreshPromoCount();
        }
    }

    public void ClkInfo() {
        EventManager.FireAvatarInfo();
    }

    public void ClkPromo() {
        // Opens the promo list with these four items, in this order.
        EventManager.FirePromo(new PromoEventArgs(PromoItem.Facebook, 
            PromoItem.Twitter, 
            PromoItem.Oopstacles, 
            PromoItem.BattleBowls));
    }
    #endregion
}

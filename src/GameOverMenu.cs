/*
 * Game-over screen that adapts its social buttons to the platform, spawns an incentive in the
 * middle panel, hides itself while a prize is open and forwards button clicks as events.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class GameOverMenu : MonoBehaviour
{
    CanvasGroup CanvasGrp;

    [SerializeField] GameObject PnlMiddle;
    [SerializeField] GameObject PfbIncentive;
    [SerializeField] Button BtnAchievements;
    [SerializeField] Button BtnLeaderboards;
    [SerializeField] Image ImgAchievements;
    [SerializeField] Image ImgLeaderboards;
    [SerializeField] Sprite SprAchievementsAos;
    [SerializeField] Sprite SprLeaderboardsAos;
    [SerializeField] Transform TfmShare;

    #region MonoBehaviour
    void Awake() {
        CanvasGrp = GetComponent<CanvasGroup>();
        if(Application.platform == RuntimePlatform.Android) {
            ImgAchievements.sprite = SprAchievementsAos;
            ImgLeaderboards.sprite = SprLeaderboardsAos;
        }
        // Without social support, outside the editor, both social buttons are removed and share
        // becomes the first sibling, taking their place in the layout.
        if(!SocialManager.IsSupported && !Application.isEditor) {
            Destroy(BtnAchievements.gameObject);
            Destroy(BtnLeaderboards.gameObject);
            TfmShare.SetSiblingIndex(0);

        }
    }

    void OnEnable() {
        EventManager.OnPrize += OnPrize;
    }

    void OnDisable() {
        EventManager.OnPrize -= OnPrize;
    }

    void Deactivate() {
        Destroy(gameObject);
    }

    void Start() {
        StartCoroutine(Incentiviser.Spawn(PnlMiddle.transform, PfbIncentive));
    }
    #endregion

    #region Event
    public void ClkAchievements() {
        StartCoroutine(Lockout(BtnAchievements));
        SocialManager.ShowAchievementsUI();
    }

    public void ClkLeaderboards() {
        StartCoroutine(Lockout(BtnLeaderboards));
        SocialManager.ShowLeaderboardUI();
    }

    public void ClkOptions() {
        EventManager.FireOptions();
    }

    public void ClkRestart() {
        EventManager.FireRestart();
        // Restart is fired before the menu destroys itself, so listeners run while it still
        // exists.
        Deactivate();
    }

    public void ClkShare() {
        EventManager.FireShare();
    }

    void OnPrize(PrizeEventArgs e) {
        if(e.Open) {
            // Disabling interaction as well as fading to zero stops clicks on the invisible menu
            // while the prize shows.
            CanvasGrp.interactable = false;
            CanvasGrp.alpha = 0f;
        } else {
            CanvasGrp.alpha = 1f;
            CanvasGrp.interactable = true;
        }
    }
    #endregion

    /// <summary>
    /// Disables the button for SignInOut.LockTimeShort seconds so that repeated taps cannot open
    /// the social UI again in the meantime.
    /// </summary>
    IEnumerator Lockout(Button b) {
        b.interactable = false;
        yield return new WaitForSeconds(SignInOut.LockTimeShort);
        b.interactable = true;
    }
}

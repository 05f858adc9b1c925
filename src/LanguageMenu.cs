/*
 * Back-enabled language menu that runs its tween-outs whenever Loc reports a language change,
 * subscribing only while enabled.
 */
using Crystal;

public class LanguageMenu : BackMenu
{
    TweenCollection TweenCol;

    #region MonoBehaviour
    protected override void Awake() {
        base.Awake();
        TweenCol = GetComponent<TweenCollection>();
    }

    void OnEnable() {
        Loc.OnLanguageChange += TweenCol.RunTweenOuts;
    }

    void OnDisable() {
        Loc.OnLanguageChange -= TweenCol.RunTweenOuts;
    }
    #endregion
}

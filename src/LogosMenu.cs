/*
 * Shows each sprite in SprLogos in turn as a spawned logo, advancing on a click or when its
 * tween-out ends, then shows the loading text and starts the scene load.
 */
using UnityEngine;
using UnityEngine.UI;
using Crystal;

public class LogosMenu : MonoBehaviour
{
    int LogoId;
    GameObject ActiveLogo;

    [SerializeField] LoadingMenu MnuLoading;
    [SerializeField] GameObject PfbLogo;
    [SerializeField] Sprite[] SprLogos;
    [SerializeField] GameObject TxtLoading;

    #region MonoBehaviour
    void Awake() {
        TxtLoading.SetActive(false);
    }

    void Start() {
        LogoId = 0;
        ActiveLogo = SpawnLogo(SprLogos[LogoId]);
    }
    #endregion

    #region Event
    public void ClkLogo() {
        Next();
    }

    public void Next() {
        LogoId++;
        if(LogoId < SprLogos.Length) {
            Destroy(ActiveLogo);
            ActiveLogo = SpawnLogo(SprLogos[LogoId]);
        } else if(LogoId == SprLogos.Length) {
            Destroy(ActiveLogo);
            ActiveLogo = null;
            TxtLoading.SetActive(true);
            MnuLoading.Load();
        }
    }
    #endregion

    GameObject SpawnLogo(Sprite spr) {
        GameObject go = Instantiate(PfbLogo);
        // Passing false keeps the prefab's local layout instead of its world position.
        go.transform.SetParent(transform, false);
        //Listen for button clicks
        Button b = go.GetComponent<Button>();
        b.onClick.AddListener(ClkLogo);
        //Listen for tween completion
        TweenCollection twn = go.GetComponentInChildren<TweenCollection>();
        twn.OutEvent.AddListener(Next);
        //Configure image
        Image img = go.transform.GetChild(0).GetComponent<Image>();
        img.sprite = spr;
        return go;
    }
}

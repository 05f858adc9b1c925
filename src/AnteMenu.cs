/*
 * Shows three ante choices, each button enabled only when the coin total covers that ante and
 * labelled with its amount. Picking one fires a matchmake event with the chosen index and plays
 * the outro tweens.
 */
using UnityEngine;
using UnityEngine.UI;

public class AnteMenu : BackMenu {
    [SerializeField]
    private Crystal.TweenCollection TwnCol;
    [SerializeField]
    private Button BtnAnte0;
    [SerializeField]
    private Button BtnAnte1;
    [SerializeField]
    private Button BtnAnte2;
    [SerializeField]
    Text TxtAnte0;
    [SerializeField]
    Text TxtAnte1;
    [SerializeField]
    Text TxtAnte2;

    protected override void Awake () {
        base.Awake ();

        // Button state is set once at wake, so coin changes while the menu is open don't enable or
        // disable any button.
        RefreshButtons ();
    }

    public void Deactivate () {
        Destroy (gameObject);
    }

    private void RefreshButtons () {
        BtnAnte0.interactable = Coins.Total >= Versus.Antes [0];
        BtnAnte1.interactable = Coins.Total >= Versus.Antes [1];
        BtnAnte2.interactable = Coins.Total >= Versus.Antes [2];

        TxtAnte0.text = Versus.Antes [0].ToString ();
        TxtAnte1.text = Versus.Antes [1].ToString ();
        TxtAnte2.text = Versus.Antes [2].ToString ();
    }

    public void BtnAnte (int anteId) {
        EventManager.FireMatchmake (new MatchmakeEventArgs (anteId));
        TwnCol.RunTweenOuts ();
    }
}

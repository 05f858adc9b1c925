/*
 * Knockout overlay with a skip button, hidden in Versus, that destroys itself on game over, on a
 * revive offer or on a skip.
 */
using UnityEngine;

public class KnockoutMenu : MonoBehaviour
{
    [SerializeField] GameObject BtnSkip;

    #region MonoBehaviour
    void Awake() {
        if(Settings.Mode == GameMode.Versus) {
            BtnSkip.SetActive(false);
        }
    }

    void OnEnable() {        
        EventManager.OnGameOver += Deactivate;
        EventManager.OnReviveOffer += Deactivate;
    }

    void OnDisable() {
        EventManager.OnGameOver -= Deactivate;
        EventManager.OnReviveOffer -= Deactivate;
    }

    void Deactivate() {
        Destroy(gameObject);
    }
    #endregion

    public void ClkSkip() {
        // Requires an object tagged KnockoutCamera that carries a KnockoutCamera component.
        GameObject.FindWithTag("KnockoutCamera").GetComponent<KnockoutCamera>().Skip();
        Deactivate();
    }
}

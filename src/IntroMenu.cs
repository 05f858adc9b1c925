/*
 * Destroys itself when the game event fires; Skip fires that event, so skipping both starts the
 * game and removes the intro.
 */
using UnityEngine;
using UnityEngine.UI;
using Crystal;

public class IntroMenu : MonoBehaviour
{
    #region MonoBehaviour
    void OnEnable() {
        EventManager.OnGame += Deactivate;
    }

    void OnDisable() {
        EventManager.OnGame -= Deactivate;
    }

    void Deactivate() {
        Destroy(gameObject);
    }
    #endregion

    public void ClkSkip() {
        EventManager.FireGame();
    }
}

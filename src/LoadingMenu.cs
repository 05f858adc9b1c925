/*
 * Calls Settings.Init on start and loads the configured scene asynchronously; the Loading flag
 * makes repeat Load calls do nothing.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadingMenu : MonoBehaviour
{
    bool Loading;

    [SerializeField] string LoadLevel = "Main";

    void Start() {
        Settings.Init();
    }

    public void Load() {
        if(!Loading) {
            Loading = true;
            SceneManager.LoadSceneAsync(LoadLevel);
        }
    }
}

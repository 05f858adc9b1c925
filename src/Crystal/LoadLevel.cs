/*
 * Loads scenes through SceneManager, either by the serialized LevelName, a passed name or a build
 * index, each synchronously or asynchronously.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Crystal {
  public class LoadLevel : MonoBehaviour {
    [SerializeField] private string LevelName;

    public void Load () {
      SceneManager.LoadScene (LevelName);
    }

    public void LoadAsync () {
      // The returned AsyncOperation is discarded, so callers cannot track progress or delay
      // activation.
      SceneManager.LoadSceneAsync (LevelName);
    }

    public void LoadName (string levelName) {
      SceneManager.LoadScene (levelName);
    }
    
    public void LoadNameAsync (string levelName) {
      SceneManager.LoadSceneAsync (levelName);
    }

    public void LoadId (int levelId) {
      SceneManager.LoadScene (levelId);
    }
    
    public void LoadIdAsync (int levelId) {
      SceneManager.LoadSceneAsync (levelId);
    }
  }
}

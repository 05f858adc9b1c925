/*
 * Keeps this object across scene loads, unparenting it first because DontDestroyOnLoad acts only
 * on root objects.
 */
using UnityEngine;

namespace Crystal {
  public class DontDestroy : MonoBehaviour {
    private void Awake () {
			transform.SetParent (null);
      DontDestroyOnLoad (gameObject);
    }
  }
}

/*
 * Destroys its object once none of the particle systems on it or its children is alive, checked
 * every frame.
 */
using UnityEngine;

namespace Crystal {
  public class ParticleOneshot : MonoBehaviour {
    private ParticleSystem[] Particles;

    private void Awake () {
      // Captured once, so particle systems added after Awake are never checked.
      Particles = GetComponentsInChildren <ParticleSystem> ();
    }

    private void Update () {
      if (!IsAlive ()) {
        DestroyObject (gameObject);
      }
    }

    public bool IsAlive () {
      foreach (ParticleSystem ps in Particles) {
        if (ps.IsAlive ()) {
          return true;
        }
      }
      // With no particle systems the object is destroyed on its first Update.
      return false;
    }
  }
}

/*
 * Holds instances of a prefab, each created inactive under an optional parent. Get hands out the
 * first inactive one, prunes entries destroyed elsewhere and spawns a new one when all are active.
 * Get does not activate what it returns, so a second Get before the caller activates it returns
 * the same object.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Crystal {
  public class Pool {
    private GameObject Prefab;
    private List <GameObject> Objects;
		private Transform Parent;

    public Pool (GameObject prefab, int initSize, Transform parent = null) {
      Prefab = prefab;
      Objects = new List <GameObject> (initSize);
			Parent = parent;
      for (int i = 0; i < initSize; i++) {
        GameObject spawn = Spawn ();
        Objects.Add (spawn);
      }
    }

    public GameObject Add () {
      GameObject spawn = Spawn ();
      Objects.Add (spawn);
      return spawn;
    }

    public GameObject Get () {
      for (int i = 0; i < Objects.Count; i++) {
        // Destroyed objects compare equal to null in Unity, and decrementing i keeps the index on
        // the element that shifted into place.
        if (Objects[i] == null) {
          Objects.RemoveAt (i);
          i--;
        } else if (!Objects[i].activeSelf) {
          return Objects[i];
        }
      }

      // All live entries are active, so the pool grows by one.
      return Add ();
    }

    public List <GameObject> GetAll () {
      // Returns the pool's own list, not a copy.
      return Objects;
    }

    private GameObject Spawn () {
      GameObject spawn = GameObject.Instantiate (Prefab);
      spawn.SetActive (false);
			spawn.transform.SetParent (Parent);
      return spawn;
    }

    public void DestroyAll () {
      for (int i = 0; i < Objects.Count; i++) {
        // The list is not cleared, and later calls to Get drop these entries once they read as
        // null.
        GameObject.Destroy (Objects[i]);
      }
    }
  }
}

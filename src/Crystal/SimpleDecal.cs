/*
 * Casts a ray from this object's position plus OriginOffset along RayDirection, in world or local
 * space, up to RayLength against Mask. On a hit it spawns PfbDecal just off the surface with its
 * up axis on the normal. On a miss it logs under Crystal. ActivationType picks Awake, Start or a
 * manual call to Activate.
 */
using UnityEngine;

namespace Crystal {
	public class SimpleDecal : MonoBehaviour {
		[SerializeField] private GameObject PfbDecal;
		[SerializeField] private Vector3 OriginOffset;
		[SerializeField] private bool WorldSpace;
		[SerializeField] private Vector3 RayDirection = new Vector3 (0.0f, -1.0f, 0.0f);
		[SerializeField] private float RayLength = 10.0f;
		[SerializeField] private LayerMask Mask;
		[SerializeField] private float RotOffset;
		[SerializeField] private Activation ActivationType;
		/// <summary>
		/// Lifts the decal along the normal so it does not sit exactly in the surface plane.
		/// </summary>
		private const float Offset = 0.001f;
		private GameObject Decal;

		private void Awake () {
			if (ActivationType == Activation.OnAwake) {
				Activate ();
			}
		}

		private void Start () {
			if (ActivationType == Activation.OnStart) {
				Activate ();
			}
		}

		private void OnDestroy () {
			// Removes only the decal from the latest Activate.
			Destroy (Decal);
		}

		public void Activate () {
      // Only the direction goes through the transform, and OriginOffset is always added in world
      // space. With WorldSpace off and the object rotated 90 degrees about x, the default (0, -1,
      // 0) becomes (0, 0, -1).
      Ray ray = new Ray (transform.position + OriginOffset, WorldSpace ? RayDirection : transform.TransformDirection (RayDirection));
			RaycastHit hit;
      if (Physics.Raycast (ray, out hit, RayLength, Mask)) {
        // Each call spawns a new decal, and Decal keeps only the latest one.
        Decal = Instantiate (PfbDecal, hit.point + hit.normal * Offset, Quaternion.FromToRotation (Vector3.up, hit.normal));
				// RotOffset is an angle in degrees about the decal's own up axis, the surface normal.
				Decal.transform.Rotate (Vector3.up, RotOffset);
      } else {
				LogWrap.LogFormat (LogCat.Crystal, "Decal raycast did not hit anything from source object {0} at pos {1}, rot {2}", name, transform.position, transform.rotation.eulerAngles);
			}
		}

    /// <summary>
    /// Scripted means neither hook fires, so another script must call Activate.
    /// </summary>
    public enum Activation { OnAwake, OnStart, Scripted }
	}
}

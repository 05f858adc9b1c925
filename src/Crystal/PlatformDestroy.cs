/*
 * Destroys this object on Awake when the running Application.platform is in the serialized
 * Platforms list.
 */
using UnityEngine;

namespace Crystal {
	public class PlatformDestroy : MonoBehaviour {
		[SerializeField] private RuntimePlatform[] Platforms;

		protected virtual void Awake () {
			if (IsPlatformRunning ()) {
				Destroy (gameObject);
			}
		}

		private bool IsPlatformRunning () {
			// An empty list matches nothing, so the object is kept.
			foreach (RuntimePlatform platform in Platforms) {
				if (platform == Application.platform) {
					return true;
				}
			}
			return false;
		}
	}
}

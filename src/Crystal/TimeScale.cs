/*
 * Sets Time.timeScale and scales the physics step with it, so physics runs the same number of
 * steps per scaled second.
 */
using UnityEngine;

namespace Crystal {
	public static class TimeScale {
		private static float BaseFDT = 0.02f;
		private static bool Init;

		public static void Set (float timeScale) {
			if (!Init) {
				Init = true;
				// Captures the unscaled step once, so later calls scale from it: base 0.02 and Set
				// (0.5) give 0.01.
				BaseFDT = Time.fixedDeltaTime;
			}
			Time.timeScale = timeScale;
			// At zero the previous fixed step is kept, since a zero step is not usable.
			if (timeScale > 0.0f) {
				Time.fixedDeltaTime = BaseFDT * timeScale;
			}
		}

		public static float Get () {
			return Time.timeScale;
		}
	}
}

/*
 * Adds a float range helper to System.Random, for example min 2, max 4 and NextDouble 0.25 give
 * 2.5.
 */
using UnityEngine;

namespace Crystal {
	public static class Extensions {
		public static float NextFloat (this System.Random rng, float min, float max) {
			return (float) (min + rng.NextDouble () * (max - min));
		}
	}
}

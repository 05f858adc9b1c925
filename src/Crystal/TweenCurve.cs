using UnityEngine;

namespace Crystal
{
	/// <summary>
	/// Shared easing asset; its curve should map 0 to 1 over normalised time.
	/// </summary>
	[CreateAssetMenu(fileName = "TweenCurve", menuName = "Crystal Framework/Tween Curve")]
	public class TweenCurve : ScriptableObject
	{
		// ******** PUBLIC VARIABLES -- AWFUL BUT WORKS ********

		public AnimationCurve						Curve;
	}
}

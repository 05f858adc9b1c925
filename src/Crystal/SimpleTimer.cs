/*
 * Accumulates frame time and writes it each frame into the Text component on the same object using
 * TimerFormat. It logs the final value when the component is disabled.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Crystal {
	public class SimpleTimer : MonoBehaviour {
		[SerializeField] private string TimerFormat = "{0:F2}s";
		private Text TxtTime;
		private float AccumTime;

		private void Awake () {
			TxtTime = GetComponent <Text> ();
		}

		private void Update () {
			// deltaTime is scaled, so the timer stops while timeScale is 0. It is never reset, so
			// it resumes after re-enabling.
			AccumTime += Time.deltaTime;
			TxtTime.text = GetTimeText ();
		}

		private void OnDisable () {
			LogWrap.Log (LogCat.Crystal, "Simple timer ended on " + GetTimeText ());
		}

		private string GetTimeText () {
			return string.Format (TimerFormat, AccumTime);
		}
	}
}

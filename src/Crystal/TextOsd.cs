/*
 * Shows debug text on screen through a UI Text that static methods write to, so other code can
 * append, set or clear it without a reference to the component. Awake stores the inspector Text in
 * a static field and empties it. The toggle key or ClkToggle alternates between the collection's
 * tween-outs and tween-ins, and raises the object to the top before showing it.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Crystal
{
	public class TextOsd : MonoBehaviour 
	{
		// ******** INSPECTOR INPUTS ********

		[SerializeField] Text						TxtOsd;
		[SerializeField] TweenCollection			TwnOsd;
		[SerializeField] KeyCode					ToggleKey							    = KeyCode.O;

		// ******** PRIVATE VARIABLES ********

		private bool								Onscreen;
		/// <summary>
		/// Holds the Text of the last instance to run Awake; Append, AppendLine, Clear and Set do
		/// nothing while it is null.
		/// </summary>
		private static Text							TxtOsdLink;


		// ******** MONOBEHAVIOUR ********

		private void Awake()
		{
			TxtOsdLink = TxtOsd;
			TxtOsd.text = string.Empty;
		}

		void Update() 
		{
			if(Input.GetKeyDown(ToggleKey)) { ClkToggle(); }
		}


		// ******** SELF ********

		public void ClkToggle()
		{
			if(Onscreen) { TwnOsd.RunTweenOuts(); }
			else 
			{
				SendToTop();
				TwnOsd.RunTweenIns();
			}

			// Flips after the tweens start, so the first toggle always runs the tween-ins.
			Onscreen = !Onscreen;
		}

		public void SendToTop()
		{
			// The last sibling under a UI parent draws over its siblings; the check skips a
			// reorder when it is already there.
			if(transform.parent.GetChild(transform.parent.childCount - 1) != transform) { transform.SetAsLastSibling(); }
		}


		// ******** INTERFACE ********

		public static void Deactivate() { Destroy(TxtOsdLink.gameObject); }
		public static void Append(string text) { if(TxtOsdLink != null) { TxtOsdLink.text += text; } }
		public static void AppendLine(string text) { if(TxtOsdLink != null) { TxtOsdLink.text += text + "\n"; } }
		public static void Clear() { if(TxtOsdLink != null) { TxtOsdLink.text = string.Empty; } }
		public static void Set(string text) { if(TxtOsdLink != null) { TxtOsdLink.text = text; } }
	}
}

/*
 * Moves the target's anchoredPosition between two offsets measured from where it sat when Init
 * ran. Run waits the delay, plays the start clip, and updates the position each frame. It then
 * snaps to the end offset and plays the end clip, unless Stop ended it early.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Crystal
{
	[System.Serializable]
	public class TweenPos : Tween
	{
		// ******** INSPECTOR INPUTS ********

		[SerializeField] Vector3					FromRelPos;
		[SerializeField] Vector3					ToRelPos;


		// ******** PRIVATE VARIABLES ********

		private Vector3								EditorPos;
		private Vector3								FromPos;
		private Vector3								ToPos;


		// ******** TWEEN METHODS ********

		public override void Init (RectTransform rectTfm, bool loop, int loopLimit = 0)
		{
			base.Init(rectTfm, loop, loopLimit);
			if (Enabled) 
			{ 
				Style = TweenStyle.Pos;
				// The base is read once here, so a second Init after the tween has moved the
				// object takes the moved position as the new base.
				EditorPos = rectTfm.anchoredPosition;
				// For example, an editor position of (100, 0) with FromRelPos (-50, 0) and
				// ToRelPos (0, 0) slides from (50, 0) to (100, 0).
				FromPos = EditorPos + FromRelPos;
				ToPos = EditorPos + ToRelPos; 
			}
		}

		public override void SnapToFrom()
		{
			if (Enabled) { RectTfm.anchoredPosition = GetVector3(FromPos, ToPos, 0); }
		}

		public override IEnumerator Run ()
		{
			if (Enabled)
			{
				StopCommand = false;

				if(LogWrap.DbgTween) { LogDelay(RectTfm, RectTfm.anchoredPosition.ToString("F3")); }
				if(Delay > 0) { yield return new WaitForSeconds(Delay); }
				AudioWrap.Play(AudCat.Sfx, AudStart, OnStart);
				
				float elapsed = 0;

				while (elapsed < Length || ContinueLooping(elapsed))
				{	
					RectTfm.anchoredPosition = GetVector3(FromPos, ToPos, elapsed);
					if(LogWrap.DbgTween) { LogTween(RectTfm, elapsed, FromPos.ToString("F3"), ToPos.ToString("F3"), RectTfm.anchoredPosition.ToString("F3")); }
					yield return null;

					elapsed += Time.deltaTime;
					// Exiting here leaves the object wherever the last frame put it.
					if(StopCommand) { StopCommand = false; yield break; }
				}

				RectTfm.anchoredPosition = GetVector3(FromPos, ToPos, Length);
				AudioWrap.Play(AudCat.Sfx, AudEnd, OnEnd);
				if(LogWrap.DbgTween) { LogTween(RectTfm, elapsed, FromPos.ToString("F3"), ToPos.ToString("F3"), RectTfm.anchoredPosition.ToString("F3")); }
			}
		}
	}
}

/*
 * Rotates the target's local rotation between two Euler offsets added to its rotation at Init.
 * Angles are interpolated per component as Euler values and converted with Quaternion.Euler each
 * frame, so a 360-degree difference gives a full spin rather than the shortest turn. This tween
 * stops the start clip before it plays the end clip.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Crystal
{
	[System.Serializable]
	public class TweenRot : Tween
	{
		// ******** INSPECTOR INPUTS ********

		[SerializeField] Vector3					FromRelRot;
		[SerializeField] Vector3					ToRelRot;


		// ******** PRIVATE VARIABLES ********

		private Vector3								EditorRot;
		private Vector3								FromRot;
		private Vector3								ToRot;


		// ******** TWEEN METHODS ********

		public override void Init (RectTransform rectTfm, bool loop, int loopLimit = 0)
		{
			base.Init(rectTfm, loop, loopLimit);
			if (Enabled) 
			{ 
				Style = TweenStyle.Rot;
				// eulerAngles reports each component in 0..360, so a rotation set as -90 is read
				// back as 270 before the offsets are added.
				EditorRot = rectTfm.localRotation.eulerAngles;
				FromRot = EditorRot + FromRelRot;
				ToRot = EditorRot + ToRelRot; 
			}
		}

		public override void SnapToFrom()
		{
			if (Enabled) { RectTfm.localRotation = Quaternion.Euler(GetVector3(FromRot, ToRot, 0)); }
		}

		public override IEnumerator Run ()
		{
			if (Enabled) 
			{
				StopCommand = false;

				if(LogWrap.DbgTween) { LogDelay(RectTfm, RectTfm.localRotation.eulerAngles.ToString("F3")); }
				if(Delay > 0) { yield return new WaitForSeconds(Delay); }
				AudioWrap.Play(AudCat.Sfx, AudStart, OnStart);
				
				float elapsed = 0;

				while (elapsed < Length || ContinueLooping(elapsed))
				{	
					// For example, FromRelRot (0, 0, 0) and ToRelRot (0, 0, 360) give 180 degrees
					// about z halfway through the tween.
					RectTfm.localRotation = Quaternion.Euler(GetVector3(FromRot, ToRot, elapsed));
					if(LogWrap.DbgTween) { LogTween(RectTfm, elapsed, FromRot.ToString("F3"), ToRot.ToString("F3"), RectTfm.localRotation.eulerAngles.ToString("F3")); }
					yield return null;

					elapsed += Time.deltaTime;
					if(StopCommand) { StopCommand = false; yield break; }
				}

				RectTfm.localRotation = Quaternion.Euler(GetVector3(FromRot, ToRot, Length));
				// Cuts off a start clip still playing when the rotation ends.
				AudioWrap.Stop(AudStart);
				AudioWrap.Play(AudCat.Sfx, AudEnd, OnEnd);
				if(LogWrap.DbgTween) { LogTween(RectTfm, elapsed, FromRot.ToString("F3"), ToRot.ToString("F3"), RectTfm.localRotation.eulerAngles.ToString("F3")); }
			}
		}
	}
}

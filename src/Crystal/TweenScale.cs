/*
 * Scales the target's localScale between FromScale and ToScale. These are absolute values, not
 * offsets from the editor scale, and both default to one. Run follows the same order as the other
 * tweens: delay, start clip, per-frame update, final snap, end clip.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Crystal
{
	[System.Serializable]
	public class TweenScale : Tween
	{
		// ******** INSPECTOR INPUTS ********

		[SerializeField] Vector3					FromScale								= Vector3.one;
		[SerializeField] Vector3					ToScale  								= Vector3.one;

		
		// ******** TWEEN METHODS ********

		public override void Init (RectTransform rectTfm, bool loop, int loopLimit = 0)
		{
			base.Init(rectTfm, loop, loopLimit);
			if (Enabled) { Style = TweenStyle.Scale; }
		}

		public override void SnapToFrom()
		{
			if (Enabled) { RectTfm.localScale = GetVector3(FromScale, ToScale, 0); }
		}

		public override IEnumerator Run ()
		{
			if (Enabled)
			{
				StopCommand = false;

				if(LogWrap.DbgTween) { LogDelay(RectTfm, RectTfm.localScale.ToString("F3")); }
				if(Delay > 0) { yield return new WaitForSeconds(Delay); }
				AudioWrap.Play(AudCat.Sfx, AudStart, OnStart);
				
				float elapsed = 0;

				while (elapsed < Length || ContinueLooping(elapsed))
				{	
					RectTfm.localScale = GetVector3(FromScale, ToScale, elapsed);
					if(LogWrap.DbgTween) { LogTween(RectTfm, elapsed, FromScale.ToString("F3"), ToScale.ToString("F3"), RectTfm.localScale.ToString("F3")); }
					yield return null;

					// Time.deltaTime follows Time.timeScale, so a timeScale of 0 freezes the
					// tween; the WaitForSeconds delay is scaled time too.
					elapsed += Time.deltaTime;
					if(StopCommand) { StopCommand = false; yield break; }
				}

				// A linear tween ends exactly on ToScale; with a curve the end is FromScale plus
				// curve(1) times the difference.
				RectTfm.localScale = GetVector3(FromScale, ToScale, Length);
				AudioWrap.Play(AudCat.Sfx, AudEnd, OnEnd);
				if(LogWrap.DbgTween) { LogTween(RectTfm, elapsed, FromScale.ToString("F3"), ToScale.ToString("F3"), RectTfm.localScale.ToString("F3")); }
			}
		}
	}
}

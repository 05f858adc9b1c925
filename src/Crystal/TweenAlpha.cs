/*
 * Fades the target's CanvasGroup alpha between FromAlpha and ToAlpha. Run waits Delay, plays the
 * start clip, sets the alpha each frame while time remains or looping continues, then snaps to the
 * end value and plays the end clip. A Stop leaves the alpha at its last frame and skips the end
 * clip.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Crystal
{
	[System.Serializable]
	public class TweenAlpha : Tween
	{
		// ******** INSPECTOR INPUTS ********

		[SerializeField] float						FromAlpha 								= 1;
		[SerializeField] float						ToAlpha  								= 1;

		
		// ******** TWEEN METHODS ********

		public override void Init (RectTransform rectTfm, bool loop, int loopLimit = 0)
		{
			base.Init(rectTfm, loop, loopLimit);
			if (Enabled) { Style = TweenStyle.Alpha; }
		}

		public override void SnapToFrom()
		{
			// With a curve, time 0 gives FromAlpha plus curve(0) times the difference, so the
			// start value follows the curve's first key.
			if (Enabled) { RectTfm.GetComponent<CanvasGroup>().alpha = GetFloat(FromAlpha, ToAlpha, 0); }
		}

		public override IEnumerator Run ()
		{
			if (Enabled)
			{
				StopCommand = false;

				CanvasGroup cg = RectTfm.GetComponent<CanvasGroup>();

				if(LogWrap.DbgTween) { LogDelay(RectTfm, cg.alpha.ToString("F3")); }
				if(Delay > 0) { yield return new WaitForSeconds(Delay); }
				AudioWrap.Play(AudCat.Sfx, AudStart, OnStart);
				
				float elapsed = 0;

				while (elapsed < Length || ContinueLooping(elapsed))
				{	
					cg.alpha = GetFloat(FromAlpha, ToAlpha, elapsed);
					if(LogWrap.DbgTween) { LogTween(RectTfm, elapsed, FromAlpha.ToString("F3"), ToAlpha.ToString("F3"), cg.alpha.ToString("F3")); }
					yield return null;

					// Time advances after the yield, so the first frame always shows time 0, and a
					// Stop is seen only one frame after it is called.
					elapsed += Time.deltaTime;
					if(StopCommand) { StopCommand = false; yield break; }
				}

				// Passing Length rather than elapsed lands on the full end value, since normalised
				// time at Length is 1.
				cg.alpha = GetFloat(FromAlpha, ToAlpha, Length);
				AudioWrap.Play(AudCat.Sfx, AudEnd, OnEnd);
				if(LogWrap.DbgTween) { LogTween(RectTfm, elapsed, FromAlpha.ToString("F3"), ToAlpha.ToString("F3"), cg.alpha.ToString("F3")); }
			}
		}
	}
}

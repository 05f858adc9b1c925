/*
 * Base for inspector-configured UI tweens that drive a RectTransform over Length seconds after
 * Delay, optionally looping. Init stores the target and loop settings and adds audio sources for
 * start and end clips. Each subclass sets Style, applies its start value in SnapToFrom and
 * animates in the Run coroutine. The interpolation helpers map elapsed time to a fraction of
 * Length, through the TweenCurve if one is set and linearly otherwise. Stop sets a flag that a
 * running coroutine checks after its next frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Audio;

namespace Crystal
{
	[System.Serializable]
	public abstract class Tween
	{
		// ******** INSPECTOR INPUT ********

		[SerializeField] protected bool				Enabled;
		[SerializeField] protected float			Delay									= 0;
		[SerializeField] protected float			Length;
		[SerializeField] protected AudioClip		OnStart;
		[SerializeField] protected AudioClip		OnEnd;
		[SerializeField] protected AudioMixerGroup	MixGroup								= null;
		[SerializeField] protected TweenCurve		Curve									= null;


		// ******** PROTECTED VARIABLES ********
		
		protected TweenStyle						Style;
		protected RectTransform						RectTfm;
		protected bool								Loop;
		protected int								LoopLimit;
		protected AudioSource						AudStart;
		protected AudioSource						AudEnd;
		protected bool								StopCommand;
		

		// ******** PUBLIC PROPERTIES ********

		public bool									IsEnabled 								{ get { return Enabled;	} }
		/// <summary>
		/// An unlimited loop reports float.MaxValue; for example Delay 0.5, Length 2 and LoopLimit
		/// 3 give 0.5 + 2 * 3 = 6.5 seconds.
		/// </summary>
		public float								TotalTime				 				{ get { return Loop ? ( LoopLimit > 0 ? Delay + Length * LoopLimit : float.MaxValue ) : Delay + Length; } }


		// ******** PUBLIC METHODS ********

		public virtual void Init (RectTransform rectTfm, bool loop, int loopLimit = 0)
		{
			// A disabled tween leaves RectTfm unset, which is why every subclass method checks
			// Enabled before touching it.
			if (Enabled)
			{
				RectTfm = rectTfm;
				Loop = loop;
				LoopLimit = loopLimit;
				
				if(OnStart != null) { AudStart = AudioWrap.AddSource(rectTfm.gameObject, MixGroup, 1, 500, 0, 1, 1); }
				if(OnEnd != null) { AudEnd = AudioWrap.AddSource(rectTfm.gameObject, MixGroup, 1, 500, 0, 1, 1); }
			}
		}

		public abstract void SnapToFrom();

		public abstract IEnumerator Run ();

		/// <summary>
		/// Also silences the start clip; the flag is cleared by the coroutine that acts on it or by
		/// the next Run.
		/// </summary>
		public void Stop() { AudioWrap.Stop(AudStart); StopCommand = true; }


		// ******** PROTECTED METHODS ********

		protected bool ContinueLooping (float time)
		{
			// A LoopLimit of zero or less loops forever; with Length 2 and LoopLimit 3 the loop
			// runs until 6 seconds have elapsed.
			return Loop && (LoopLimit <= 0 || time < Length * LoopLimit);
		}

		protected Vector3 GetVector3 (Vector3 from, Vector3 to, float time)
		{
			return Curve != null ? GetVector3Curve(from, to, time) : GetVector3Linear(from, to, time);
		}

		private Vector3 GetVector3Curve (Vector3 from, Vector3 to, float time)
		{
			// The curve value scales the whole from-to difference, so curve values outside 0..1
			// overshoot; a Length of 0 jumps straight to the end value instead of dividing by
			// zero.
			return Length == 0 ? to : from + Curve.Curve.Evaluate(GetNormalisedTime(time, Length)) * (to - from) ;
		}

		private Vector3 GetVector3Linear (Vector3 from, Vector3 to, float time)
		{
			return Length == 0 ? to : Vector3.Lerp(from, to, GetNormalisedTime(time, Length));
		}

		protected float GetFloat (float from, float to, float time)
		{
			return Curve != null ? GetFloatCurve(from, to, time) : GetFloatLinear(from, to, time);
		}
		private float GetFloatCurve (float from, float to, float time)
		{
			return Length == 0 ? to : from + Curve.Curve.Evaluate(GetNormalisedTime(time, Length)) * (to - from) ;
		}

		private float GetFloatLinear (float from, float to, float time)
		{
			return Length == 0 ? to : Mathf.Lerp(from, to, GetNormalisedTime(time, Length));
		}

		private float GetNormalisedTime (float time, float length) 
		{
			// Time wraps by modulo for looping, so with Length 2 a time of 3 gives 0.5; exactly
			// Length returns 1 instead of wrapping to 0, which the final snap in each Run depends
			// on.
			return time == length ? 1 : (time % length) / length;
		}


        // ******** DEBUG METHODS ********

		protected void LogDelay (RectTransform rectTfm, string current) 
		{
			Debug.LogFormat("{0} Tween is Starting: <b>Time</b> Delay {1:F3}, Real {2:F3}, Scale {3:F3}\n<b>{4}</b> Current {5}",
				rectTfm.name, Delay, Time.realtimeSinceStartup, Time.timeScale,
				Style.ToString(), current
			);
		}

		protected void LogTween (RectTransform rectTfm, float elapsed, string from, string to, string current)
		{
			Debug.LogFormat("{0} Tween is Animating: <b>Time</b> Elapsed {1:F3}/{2:F3}, Delta {3:F3}, Real {4:F3}, Scale {5:F3}\n<b>{6}</b> From {7}, To {8}, Current {9}",
				rectTfm.name, elapsed, Length, Time.deltaTime, Time.realtimeSinceStartup, Time.timeScale,
				Style.ToString(), from, to, current
			);
		}
	}
}

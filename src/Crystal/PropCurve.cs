/*
 * Base for curve-driven tweens: a coroutine passes elapsed time to the overridable UpdateAnim each
 * frame, and subclasses call GetVector3Curve to map that time, wrapped by LoopTime, through the
 * TweenCurve between two vectors. Play restarts the run and Stop cancels it.
 */
using System.Collections;
using UnityEngine;

namespace Crystal
{
public class PropCurve : MonoBehaviour
{
	[SerializeField]
	protected float LoopTime = 3f;
	
	[SerializeField]
	protected bool PlayOnStart = true;
	
	[SerializeField]
	protected TweenCurve Curve;
	
	protected IEnumerator CrtRun;

	protected virtual void Start()
	{
		if (PlayOnStart)
		{
			Play(0);
		}
	}
	
	public void Play(int loops)
	{
		Stop();
		
		CrtRun = Run(loops);

		if (Curve == null)
		{
			LogWrap.LogError("No curve found on " + name);
		}
		else
		{
			StartCoroutine(CrtRun);
		}
	}
	
	public void Stop()
	{
		if (CrtRun != null)
		{
			StopCoroutine(CrtRun);
		}
	}

	private IEnumerator Run(int loops)
	{
		float elapsed = 0;
		
		while (ContinueLooping(elapsed, loops))
		{
			UpdateAnim(elapsed);
			
			yield return null;
			
			elapsed += Time.deltaTime;
		}
	}

	public void ResetAnim()
	{
		UpdateAnim(0f);
	}
	
	protected virtual void UpdateAnim(float elapsed)
	{
		
	}
	
	protected Vector3 GetVector3Curve(Vector3 from, Vector3 to, float time)
	{
		if (Curve == null || LoopTime == 0f)
		{
			return from;
		}
		
		// Example: LoopTime 3 and time 4.5 give a normalised time of 0.5, so the result is from
		// plus Evaluate(0.5) times the distance to to.
		return from + Curve.Curve.Evaluate(GetNormalisedTime(time, LoopTime)) * (to - from);
	}
	
	private float GetNormalisedTime(float time, float length)
	{
		// An exact length maps to 1 rather than wrapping to 0, so the curve reaches its end
		// value.
		return time == length ? 1f : (time % length) / length;
	}
	
	private bool ContinueLooping(float elapsed, int loops)
	{
		// Zero or fewer loops run until stopped; otherwise the run ends once elapsed reaches
		// LoopTime * loops, e.g. after 6 s for 3 s and 2 loops.
		return loops <= 0 || elapsed < (LoopTime * loops);
	}
}
}

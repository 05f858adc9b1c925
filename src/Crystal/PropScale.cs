/*
 * Tweens local scale from its value at Awake to the absolute Target scale along the inherited
 * curve.
 */
using UnityEngine;

namespace Crystal
{
public class PropScale : PropCurve
{
	[SerializeField]
	private Vector3 Target = Vector3.one;
	
	private Vector3 FromScale;
	private Vector3 ToScale;
	
	private void Awake()
	{
		Init();
	}

	private void Init()
	{
		FromScale = transform.localScale;
		
		ToScale = Target;
	}
	
	/// <summary>
	/// Set takes the current scale as the new start, so a call made mid-animation begins from the
	/// animated scale.
	/// </summary>
	public void Set(TweenCurve curve, float loopTime, bool playOnStart, Vector3 target)
	{
		Curve = curve;
		LoopTime = loopTime;
		PlayOnStart = playOnStart;
		Target = target;
		Init();
	}
	
	protected override void UpdateAnim(float elapsed)
	{
		transform.localScale = GetVector3Curve(FromScale, ToScale, elapsed);
	}
}
}

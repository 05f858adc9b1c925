/*
 * Tweens local position from its value at Awake to that point plus Offset along the inherited
 * curve.
 */
using UnityEngine;

namespace Crystal
{
public class PropTranslate : PropCurve
{
	[SerializeField]
	private Vector3 Offset = Vector3.zero;
	
	private Vector3 FromPos;
	private Vector3 ToPos;
	
	private void Awake()
	{
		Init();
	}

	private void Init()
	{
		FromPos = transform.localPosition;
		
		ToPos = FromPos + Offset;
	}
	
	/// <summary>
	/// Set takes the current position as the new start; it does not start playback itself.
	/// </summary>
	public void Set(TweenCurve curve, float loopTime, bool playOnStart, Vector3 offset)
	{
		Curve = curve;
		LoopTime = loopTime;
		PlayOnStart = playOnStart;
		Offset = offset;
		Init();
	}
	
	protected override void UpdateAnim(float elapsed)
	{
		transform.localPosition = GetVector3Curve(FromPos, ToPos, elapsed);
	}
}
}

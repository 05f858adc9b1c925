/*
 * Tweens local rotation from its starting Euler angles to those angles plus Offset along the
 * inherited curve.
 */
using UnityEngine;

namespace Crystal
{
public class PropRotateCurve : PropCurve
{
	[SerializeField]
	private Vector3 Offset = Vector3.zero;
	
	private Vector3 FromRot;
	private Vector3 ToRot;
	
	private void Awake()
	{
		Init();
	}

	private void Init()
	{
		FromRot = transform.localRotation.eulerAngles;
		
		ToRot = FromRot + Offset;
	}
			
	/// <summary>
	/// Set takes the current rotation as the new start; PlayOnStart only has an effect if set
	/// before Start runs.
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
		transform.localRotation = Quaternion.Euler(GetVector3Curve(FromRot, ToRot, elapsed));
	}
}
}

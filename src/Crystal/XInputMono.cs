using System.Collections.Generic;
using UnityEngine;

namespace Crystal
{
/// <summary>
/// Tracks how far the held touches move each frame, on average, in pixels and screen percent.
/// </summary>
public class XInputMono : MonoBehaviour
{
	private List<Vector2> LastPxl = new List<Vector2>();
	private Vector2 DeltaPxlAvg;
	private Vector2 DeltaPctAvg;

	protected virtual void Awake()
	{
	}

	/// <summary>
	/// Deltas count only while the number of held touches stays the same.
	/// </summary>
	protected virtual void Update()
	{
		List<Vector2> pxl = XInput.GetHeldPositionsPxl();
		List<Vector2> deltaPxl = new List<Vector2>();
		List<Vector2> deltaPct = new List<Vector2>();
		if (pxl.Count == LastPxl.Count)
		{
			for (int i = 0; i < pxl.Count; i++)
			{
				deltaPxl.Add(pxl[i] - LastPxl[i]);
				deltaPct.Add(XInput.ToScreenPct(pxl[i] - LastPxl[i]));
			}
		}
		DeltaPxlAvg = Util.GetAvg(deltaPxl);
		DeltaPctAvg = Util.GetAvg(deltaPct);
		LastPxl = pxl;
	}

	public float GetDeltaPxlAvgMag()
	{
		return DeltaPxlAvg.magnitude;
	}

	public float GetDeltaPctAvgMag()
	{
		return DeltaPctAvg.magnitude;
	}
}
}

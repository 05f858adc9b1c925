using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Crystal
{
/// <summary>
/// One view of held touches, or of the mouse where there is no touch: positions, pressure and
/// whether the UI holds the pointer.
/// </summary>
public static class XInput
{
	public const string MouseX = "Mouse X";
	public const string MouseY = "Mouse Y";

	/// <summary>
	/// The last maximum a touch reported, kept for when no finger is down.
	/// </summary>
	private static float PressureMaxPossible = 1f;

	public static bool IsTouch()
	{
		return Input.touchCount > 0;
	}

	public static bool IsPressure()
	{
		return Input.touchPressureSupported;
	}

	public static int HeldCount()
	{
		return GetHeldPositionsPxl().Count;
	}

	public static List<Vector2> GetHeldPositionsPxl()
	{
		List<Vector2> positions = new List<Vector2>();
		if (IsTouch())
		{
			foreach (Touch t in Input.touches)
			{
				if (IsHeld(t))
					positions.Add(t.position);
			}
		}
		else if (Input.GetMouseButton(0))
		{
			positions.Add(Input.mousePosition);
		}
		return positions;
	}

	public static List<Vector2> GetHeldPositionsPct()
	{
		List<Vector2> positions = GetHeldPositionsPxl();
		for (int i = 0; i < positions.Count; i++)
			positions[i] = ToScreenPct(positions[i]);
		return positions;
	}

	/// <summary>
	/// Pixels to a fraction of the screen's width and height.
	/// </summary>
	public static Vector2 ToScreenPct(Vector2 pxl)
	{
		return new Vector2(pxl.x / Screen.width, pxl.y / Screen.height);
	}

	public static float GetPressuresAvg()
	{
		float sum = 0f;
		int count = 0;
		foreach (Touch t in Input.touches)
		{
			if (IsHeld(t))
			{
				sum += t.pressure;
				count++;
			}
		}
		return count == 0 ? 0f : sum / count;
	}

	public static float GetPressuresMax()
	{
		float max = 0f;
		foreach (Touch t in Input.touches)
		{
			if (IsHeld(t))
				max = Mathf.Max(max, t.pressure);
		}
		return max;
	}

	public static float GetPressureMaxPossible()
	{
		foreach (Touch t in Input.touches)
			PressureMaxPossible = t.maximumPossiblePressure;
		return PressureMaxPossible;
	}

	/// <summary>
	/// True while a held touch rests on a UI element.
	/// </summary>
	public static bool IsGuiSelected()
	{
		EventSystem es = EventSystem.current;
		if (es == null)
			return false;
		foreach (Touch t in Input.touches)
		{
			if (IsHeld(t) && es.IsPointerOverGameObject(t.fingerId))
				return true;
		}
		return false;
	}

	private static bool IsHeld(Touch t)
	{
		return t.phase != TouchPhase.Ended && t.phase != TouchPhase.Canceled;
	}
}
}

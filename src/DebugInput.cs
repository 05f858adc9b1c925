using UnityEngine;

/// <summary>
/// A key that moves the player, for trying the game without touch.
/// </summary>
public static class DebugInput
{
	public static bool IsMove { get { return Input.GetKey(KeyCode.RightArrow); } }
}

using UnityEngine;

public class MainCanvas : MonoBehaviour
{
	public static bool IsGameplay { get { throw new System.NotImplementedException("issue 5"); } }
	public static bool IsPaused { get { throw new System.NotImplementedException("issue 5"); } }
	public static void ClearBackMenu() { throw new System.NotImplementedException("issue 5"); }
	public static void PushBackMenu(UnityEngine.Events.UnityEvent evt) { throw new System.NotImplementedException("issue 5"); }
}

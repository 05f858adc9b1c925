/*
 * Switches scene content between the menu and play. OnPlay hides the MainOnly objects and
 * instantiates the starting-area prefab under this transform. OnRestart destroys that instance and
 * shows the MainOnly objects again.
 */
using UnityEngine;

public class StartingArea : MonoBehaviour
{
	[SerializeField] private GameObject[] MainOnly;
	[SerializeField] private GameObject PfbStartingArea;

	private GameObject ObjStartingArea;

	/// <summary>
	/// On Enable().
	/// </summary>
	private void OnEnable()
	{
		EventManager.OnPlay += OnPlay;
		EventManager.OnRestart += OnRestart;
	}

	/// <summary>
	/// On Disable().
	/// </summary>
	private void OnDisable()
	{
		EventManager.OnPlay -= OnPlay;
		EventManager.OnRestart -= OnRestart;
	}

	private void OnPlay()
	{
		SetMainOnly(false);
		SetStartingArea(true);
	}

	private void OnRestart()
	{
		SetStartingArea(false);
		SetMainOnly(true);
	}

	private void SetMainOnly(bool active)
	{
		foreach (GameObject obj in MainOnly)
		{
			obj.SetActive(active);
		}
	}

	private void SetStartingArea(bool load)
	{
		if (load)
		{
			// The instance is placed at the world origin as a child of this object;
			// ObjStartingArea holds it so OnRestart can destroy it.
			ObjStartingArea = Instantiate(PfbStartingArea, Vector3.zero, Quaternion.identity, transform);
		}
		else
		{
			Destroy(ObjStartingArea);
		}
	}
}

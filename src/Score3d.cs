using UnityEngine;
using UnityEngine.UI;
using Crystal;

public class Score3d : MonoBehaviour
{
	[SerializeField]
	private Text TxtScore;

	private LocText LocScore;

	public void Set(int score)
	{
		// Each call adds another LocText component, so call this once per marker.
		LocScore = TxtScore.gameObject.AddComponent<LocText>();
		LocScore.SetKey("HighScore");
		LocScore.SetVars(score);

		SetPos(score);
	}

	public void Set(string friend, int score)
	{
		Set(friend, (float)score);
	}

	public void Set(string friend, float score)
	{
		TxtScore.text = friend;
		SetPos(score);
	}

	/// <summary>
	/// Sets the spotlight's position based on nearby terrain heights
	/// </summary>
	private void SetPos(float x)
	{
		// Set initial hor position
		transform.position = new Vector3(x, transform.position.y, transform.position.z);

		// The ray starts at height 20 and reaches down to y = 0. Terrain outside that band is
		// missed, and the marker keeps its prefab height.
		float y = 20f; // Start height of light's raycast

		// Cast straight down onto the terrain
		Ray r = new Ray(new Vector3(x, y, 0f), new Vector3(0f, -1f, 0f));
		RaycastHit rh;
		
		if(Physics.Raycast(r, out rh, y, Layers.GetLayerMask(LayerIds.Terrain)))
		{
			transform.position = new Vector3(transform.position.x, rh.point.y, transform.position.z);
		}
	}
}

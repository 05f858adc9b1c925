using UnityEngine;

public class Obstacle : MonoBehaviour
{
	public void Disable() { throw new System.NotImplementedException("issue 6"); }
	public void Reset(Vector3 pos, Quaternion rot) { throw new System.NotImplementedException("issue 6"); }
}

/*
 * Spins the transform each frame by Speed degrees per second around each axis.
 */
using UnityEngine;

namespace Crystal
{
public class PropRotate : MonoBehaviour
{
	[SerializeField]
	private Vector3 Speed;
	
	private void Update()
	{
		transform.Rotate(Speed * Time.deltaTime);
	}

	public void Set(Vector3 speed)
	{
		Speed = speed;
	}
}
}

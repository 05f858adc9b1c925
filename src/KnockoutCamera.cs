using UnityEngine;

public class KnockoutCamera : MonoBehaviour
{
	public void Skip() { throw new System.NotImplementedException("issue 7"); }
}

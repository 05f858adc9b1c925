using UnityEngine;

public class IncentiveImg : MonoBehaviour
{
	public void Set(IncentImg img) { throw new System.NotImplementedException("issue 4"); }
}

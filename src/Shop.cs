using UnityEngine;

public class Shop : MonoBehaviour
{
	public void RestorePurchases() { throw new System.NotImplementedException("issue 11"); }
}

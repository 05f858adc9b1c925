using UnityEngine;

public class PlayerAudio : MonoBehaviour
{
	public void Hit(float normalisedImpulse) { throw new System.NotImplementedException("issue 6"); }
}

using UnityEngine;

public class PlayerMovement : MonoBehaviour
{
	public bool IsGrounded { get { throw new System.NotImplementedException("issue 6"); } }
	public static bool GetGrounded(Vector3 pos) { throw new System.NotImplementedException("issue 6"); }
	public void Jump(float mult) { throw new System.NotImplementedException("issue 6"); }
	public void Bounce(Vector3 dir) { throw new System.NotImplementedException("issue 6"); }
	public void ShieldConsumed(bool playerSurvived) { throw new System.NotImplementedException("issue 6"); }
	public void Cheer() { throw new System.NotImplementedException("issue 6"); }
	public void CheerFireworks() { throw new System.NotImplementedException("issue 6"); }
	public void Climb() { throw new System.NotImplementedException("issue 6"); }
	public void DiveRoll() { throw new System.NotImplementedException("issue 6"); }
	public void SetIdleType(IdleType type) { throw new System.NotImplementedException("issue 6"); }
	public void SetRunType(RunType type) { throw new System.NotImplementedException("issue 6"); }
	public void Align(Transform target, float duration) { throw new System.NotImplementedException("issue 6"); }
}

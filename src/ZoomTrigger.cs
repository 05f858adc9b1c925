/*
 * When a Player-tagged collider enters and the trigger limit is not used up, counts the trigger
 * and gives its extra offset and look-at vectors to the camera tagged PlayerCamera.
 */
using Crystal;
using UnityEngine;

public class ZoomTrigger : ReviveTrigger
{
  #region Inspector
  [SerializeField]
  private Vector3 AddOffset;
  [SerializeField]
  private Vector3 AddLookAt;
  #endregion

  #region Trigger
  protected override void OnTrigger(Collider c)
  {
    if (!IsConsumed && c.tag == "Player") {
      IncrementTrigger();

      PlayerCamera plrCam = GameObject.FindWithTag("PlayerCamera").GetComponent<PlayerCamera>();
      plrCam.SetAddOffset(AddOffset);
      plrCam.SetAddLookAt(AddLookAt);
    }
  }
  #endregion
}

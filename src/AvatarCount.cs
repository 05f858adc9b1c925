/*
 * Shows the avatar counts as "owned/total" text each time an avatar event fires, and listens only
 * while enabled. It plays its tween-ins once, on the second event.
 */
using Crystal;
using UnityEngine;
using UnityEngine.UI;

public class AvatarCount : MonoBehaviour
{
  #region Field
  private Text TxtCount;
  private int RefreshCount;
  #endregion

  #region Init
  private void Awake()
  {
    TxtCount = GetComponent<Text>();
  }
  #endregion

  #region Event
  private void OnEnable()
  {
    EventManager.OnAvatar += Refresh;
  }

  private void OnDisable()
  {
    EventManager.OnAvatar -= Refresh;
  }
  #endregion

  #region Method
  private void Refresh(AvatarEventArgs e)
  {
    RefreshCount += 1;
    TxtCount.text = e.OwnedTotal + "/" + e.AvatarTotal;

    // The check is for exactly 2, so the first event only sets the text and later events never run
    // the tweens again.
    if (RefreshCount == 2)
      GetComponent<TweenCollection>().RunTweenIns();
  }
  #endregion
}

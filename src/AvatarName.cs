/*
 * Sets the current avatar's name as the key of its LocText each time an avatar event fires,
 * listening only while enabled. It plays tween-ins once, when the event count reaches the
 * Inspector threshold.
 */
using Crystal;
using UnityEngine;

public class AvatarName : MonoBehaviour
{
  #region Inspector
  [SerializeField]
  private int RefreshThreshold = 1;
  #endregion

  #region Field
  private LocText LocName;
  private int RefreshCount;
  #endregion

  #region Init
  private void Awake()
  {
    LocName = GetComponent<LocText>();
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
    LocName.SetKey(e.Definition.Name);

    // The count is already 1 after the first event, so a threshold of 0 or below never matches and
    // the tweens never run.
    if (RefreshCount == RefreshThreshold)
      GetComponent<TweenCollection>().RunTweenIns();
  }
  #endregion
}

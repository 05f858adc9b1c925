using UnityEngine;

// RequireComponent used to enforce existence of collider

[RequireComponent(typeof(Collider))]
public class Trigger : MonoBehaviour
{
  #region Field
  [SerializeField]
  protected bool TriggerExit = false;
  [SerializeField]
  private int TriggerLimit = 1;
  private int TriggerCount;
  #endregion

  #region Property
  protected bool IsConsumed
  {
    // TriggerLimit of zero or below means the zone never counts as consumed and fires on every
    // pass.
    get { return TriggerLimit > 0 && TriggerCount >= TriggerLimit; }
  }
  #endregion

  #region Init
  protected virtual void Awake()
  {
    // Every trigger zone is moved to the trigger layer on wake, whatever layer the scene gave it.
    gameObject.layer = (int)LayerIds.Trigger;
  }
  #endregion

  #region Destroy
  #endregion

  #region Event
  /// <summary>
  /// TriggerExit picks exactly one of enter or exit to fire OnTrigger, never both.
  /// </summary>
  private void OnTriggerEnter(Collider c)
  {
    if (!TriggerExit)
      OnTrigger(c);
  }

  private void OnTriggerExit(Collider c)
  {
    if (TriggerExit)
      OnTrigger(c);
  }
  #endregion

  #region Method
  protected void IncrementTrigger()
  {
    TriggerCount += 1;
  }

  /// <summary>
  /// Subclasses that keep extra per-use state must call this base to clear the count as well.
  /// </summary>
  protected virtual void ResetTrigger()
  {
    TriggerCount = 0;
  }

  protected virtual void OnTrigger(Collider c)
  {
  }
  #endregion
}

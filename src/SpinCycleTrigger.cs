/// <summary>
/// Counts each entry by a Player-tagged collider until the trigger limit is used up, and reports an
/// achievement with the value 100 on every counted entry.
/// </summary>
public class SpinCycleTrigger : Trigger
{
  #region Init
  #endregion

  #region Trigger
  protected override void OnTrigger(UnityEngine.Collider c)
  {
    if (!IsConsumed && c.tag == "Player") {
      IncrementTrigger();
      SocialManager.ReportAchievement("YOUR_ACHIEVEMENT_ID", 100, false);
    }
  }
  #endregion
}

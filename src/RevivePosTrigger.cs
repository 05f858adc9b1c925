/*
 * When the player enters, passes this trigger's position to Revive.SetPos as the revive location.
 */
using UnityEngine;

public class RevivePosTrigger : Trigger
{
    protected override void OnTrigger(Collider c)
    {
        if (!IsConsumed && c.tag == "Player")
        {
            IncrementTrigger();

            Revive.SetPos(transform.position);
        }
    }
}

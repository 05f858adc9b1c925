/*
 * Makes the player jump with JumpMult when they enter, but only if they are grounded. As a
 * ReviveTrigger, it is reset on each revive.
 */
using UnityEngine;

public class JumpTrigger : ReviveTrigger
{
    PlayerMovement PlrMove;

    [SerializeField]
    float JumpMult = 1f;

    protected override void OnTrigger(Collider c)
    {
        if (!IsConsumed && c.tag == "Player")
        {
            IncrementTrigger();

            if (PlrMove == null)
            {
                PlrMove = c.gameObject.GetComponent<PlayerMovement>();
            }

            // The trigger is registered even when the player is in the air and no jump happens.
            if (PlrMove.IsGrounded)
            {
                PlrMove.Jump(JumpMult);
            }
        }
    }
}

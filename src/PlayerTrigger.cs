/*
 * When the player enters, runs the configured PlayerAction on their PlayerMovement and then, if
 * Align is set, lines them up with a target over AlignDuration. As a ReviveTrigger, it is reset on
 * revive.
 */
using Crystal;
using UnityEngine;

public class PlayerTrigger : ReviveTrigger
{
    [SerializeField]
    PlayerAction PlrAction;
    [SerializeField]
    bool Align;
    [SerializeField]
    Transform AlignTarget;
    [SerializeField]
    float AlignDuration;

    /// <summary>
    /// Lets code set the action at runtime; triggerExit is stored in the base Trigger's TriggerExit
    /// field.
    /// </summary>
    public void SetTrigger(PlayerAction plrAction, bool triggerExit = false)
    {
        PlrAction = plrAction;
        TriggerExit = triggerExit;
    }

    PlayerMovement PlrMove;

    protected override void OnTrigger(Collider c)
    {
        if (!IsConsumed && c.tag == "Player")
        {
            IncrementTrigger();

            if (PlrMove == null)
            {
                PlrMove = c.gameObject.GetComponent<PlayerMovement>();
            }

            switch (PlrAction)
            {
                case PlayerAction.Cheer:
                    PlrMove.Cheer();
                    break;
                case PlayerAction.CheerFireworks:
                    PlrMove.CheerFireworks();
                    break;
                case PlayerAction.Climb:
                    PlrMove.Climb();
                    break;
                case PlayerAction.DiveRoll:
                    PlrMove.DiveRoll();
                    break;
                case PlayerAction.Idle:
                    PlrMove.SetIdleType(IdleType.Normal);
                    break;
                case PlayerAction.IdleUneasy:
                    PlrMove.SetIdleType(IdleType.Uneasy);
                    break;
                case PlayerAction.Jump:
                    // The jump uses a fixed multiplier of 1 and happens only when the player is
                    // grounded.
                    if (PlrMove.IsGrounded)
                    {
                        PlrMove.Jump(1f);
                    }
                    break;
                case PlayerAction.Run:
                    PlrMove.SetRunType(RunType.Normal);
                    break;
                case PlayerAction.Sidestep:
                    PlrMove.SetRunType(RunType.Sidestep);
                    break;
                // An unknown action is logged, but alignment below still runs.
                default:
                    LogWrap.LogErrorFormat("Unhandled player action type {0} on {1}", PlrAction, name);
                    break;
            }

            if (Align)
            {
                // With no AlignTarget set, the player is aligned to this trigger's own transform.
                PlrMove.Align(AlignTarget != null ? AlignTarget : transform, AlignDuration);
            }
        }
    }
}

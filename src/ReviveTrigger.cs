/*
 * Trigger that subscribes ResetTrigger to revive events while enabled; subclasses that override
 * these hooks must call the base versions.
 */
using UnityEngine;

public class ReviveTrigger : Trigger
{
    protected virtual void OnEnable()
    {
        EventManager.OnRevive += ResetTrigger;
    }

    protected virtual void OnDisable()
    {
        EventManager.OnRevive -= ResetTrigger;
    }
}

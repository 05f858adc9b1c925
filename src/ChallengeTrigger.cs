/*
 * Trigger that, when the player enters, tells Challenge that a level has started, been completed
 * or ended, according to its Chal type; any other type only registers the trigger.
 */
using System;
using UnityEngine;

public class ChallengeTrigger : Trigger
{
    [SerializeField]
    Chal Type;

    protected override void Awake()
    {
        base.Awake();

        // Example: with 5 levels and LevelId 4, a start trigger turns into an end trigger and
        // removes the PlayerTrigger on the same object.
        if (Type == Chal.Start && Challenge.LevelId >= Challenge.Levels.Length - 1)
        {
            // Bypass start trigger on repeated challenge mode
            Type = Chal.End;
            Destroy(GetComponent<PlayerTrigger>());
        }
    }

    protected override void OnTrigger(Collider c)
    {
        if (!IsConsumed && c.tag == "Player")
        {
            IncrementTrigger();

            if (Type == Chal.Start)
            {
                Challenge.LevelStart();
            }
            else if (Type == Chal.Complete)
            {
                Challenge.LevelCompleted();
            }
            else if (Type == Chal.End)
            {
                Challenge.LevelEnd();
            }
        }
    }
}

/*
 * Level goal. On load it places a coin at its own position. When the player enters, it spawns
 * confetti at every effect point at the same moment, plays its sound and reports an achievement
 * with 100 percent progress.
 */
using Crystal;
using UnityEngine;

public class GoalTrigger : Trigger
{
    [SerializeField]
    AudioNode AudVfx;
    [SerializeField]
    Transform[] TfmVfx;

    protected override void Awake()
    {
        base.Awake();

        GameObject pfbCoin = Util.LoadResourceGO(ResourceNames.Get(PickupRsc.Coin));
        GameObject obj = GameObject.Instantiate(pfbCoin,
            transform.position, transform.rotation);
        // Parented to the goal's parent, so the coin becomes a sibling of the trigger rather than
        // its child.
        obj.transform.SetParent(transform.parent);
    }

    protected override void OnTrigger(Collider c)
    {
        if (!IsConsumed && c.tag == "Player")
        {
            IncrementTrigger();

            for (int i = 0; i < TfmVfx.Length; ++i)
            {
                Transform t = TfmVfx[i];
                GameObject vfx = GameObject.Instantiate(Vfx.PfbConfetti, t.position, t.rotation);
                vfx.transform.SetParent(transform);
            }

            AudVfx.Play();

            SocialManager.ReportAchievement("YOUR_ACHIEVEMENT_ID", 100.0, false);
        }
    }
}

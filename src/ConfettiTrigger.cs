/*
 * When the player enters, starts a coroutine that plays a sound and then spawns confetti at each
 * configured point, releasing the points in timed pairs.
 */
using System.Collections;
using UnityEngine;

public class ConfettiTrigger : Trigger
{
    [SerializeField]
    AudioNode AudVfx;
    [SerializeField]
    Transform[] TfmVfx;

    [SerializeField]
    float PairDelay = 0.25f;

    protected override void OnTrigger(Collider c)
    {
        if (!IsConsumed && c.tag == "Player")
        {
            IncrementTrigger();
            StartCoroutine(Spawn(PairDelay));
        }
    }

    IEnumerator Spawn(float delay)
    {
        AudVfx.Play();

        for (int i = 0; i < TfmVfx.Length; ++i)
        {
            // Add slight delay for pairs to provide balance against swipe gestures
            if (delay > 0f && i != 0 && i % 2 == 0)
            {
                yield return new WaitForSeconds(delay);
            }

            Transform t = TfmVfx[i];
            GameObject vfx = GameObject.Instantiate(Vfx.PfbConfetti, t.position, t.rotation);
            vfx.transform.SetParent(transform);
        }
    }
}

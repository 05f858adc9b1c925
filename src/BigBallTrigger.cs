/*
 * Bouncy ball obstacle that reacts when the player collides with it. Each accepted hit plays a
 * sound, spawns a hit effect and a squash animation, and then either knocks the player into
 * ragdoll or bounces them, depending on where on the ball the contact lies. Awake creates the
 * audio source and Start attaches the scale animation to the themed mesh, so both exist before any
 * collision is handled. The player's movement and ragdoll components are looked up from the
 * colliding object's root on the first accepted hit and reused after that.
 */
using Crystal;
using System;
using UnityEngine;

public class BigBallTrigger : Trigger
{
    [SerializeField]
    float JumpMult = 1f;
    [SerializeField]
    float Impulse = 250f;
    [SerializeField]
    float AnimTime = 1f;
    [SerializeField]
    Vector3 AnimScale = new Vector3(1.2f, 0.8f, 1.2f);
    [SerializeField]
    AudioClip Clip;
    [SerializeField]
    TweenCurve Curve;

    PlayerMovement PlrMove;
    PlayerRagdoll PlrRagdoll;

    AudioSource AudioSrc;

    PropScale ScaleAnim;

    /// <summary>
    /// Half-width in degrees of the bounce band around 90°. With 30 the band runs from 60° to 120°,
    /// and contacts outside it knock the player out.
    /// </summary>
    float SweetAngle = 30f;
    const float MutexTime = 0.2f; // Prevent multiple collisions in short time
    float LastCollision;

    protected override void Awake()
    {
        base.Awake();

        AudioSrc = AudioWrap.AddSource(gameObject, AudioBank.Get.GrpObstacle,
            minDist: 2f, maxDist: 5f);
    }

    void Start()
    {
        GameObject mesh = GetComponent<ThemedAsset>().ThemedMesh;

        // The scale component goes on the themed mesh object, not on this one, so the squash
        // scales only that mesh.
        ScaleAnim = mesh.AddComponent<PropScale>();
        ScaleAnim.Set(Curve, AnimTime, false, AnimScale);
    }

    void OnCollisionEnter(Collision c)
    {
        Bounce(c);
    }

    void Bounce(Collision c)
    {
        // Accepts only objects tagged Player on the player layer, and drops any hit within 0.2 s
        // of the last accepted one. For example, if the last hit was at 3.00 s, a contact at 3.15
        // s is ignored.
        if (!IsConsumed && c.gameObject.CompareTag("Player") &&
            c.gameObject.layer == (int)LayerIds.Player && Time.time > LastCollision + MutexTime)
        {
            IncrementTrigger();
            LastCollision = Time.time;

            if (PlrMove == null)
            {
                PlrMove = c.transform.root.GetComponent<PlayerMovement>();
            }

            if (PlrRagdoll == null)
            {
                PlrRagdoll = c.transform.root.GetComponent<PlayerRagdoll>();
            }

            if (c.contacts != null && c.contacts.Length > 0)
            {
                ContactPoint cp = c.contacts[0];

                Vector3 dir = (cp.point - transform.position).normalized;
                // Angle between world +X and the direction from the ball's centre to the contact.
                // A contact along +X gives 0° and knocks the player out, while one straight above,
                // or along Z, gives 90° and bounces them.
                float angle = Vector3.Angle(new Vector3(1f, 0f, 0f), dir);

                GameObject vfx = GameObject.Instantiate(Vfx.PfbBigBallHit, cp.point,
                    Quaternion.LookRotation(-cp.normal));
                vfx.transform.SetParent(transform);

                AudioWrap.Play(AudCat.Sfx, AudioSrc, Clip);
                ScaleAnim.Play(1);

                if (PlrRagdoll.IsRagdolled)
                {
                    // The stored impulse drops by 10% on every hit against an already ragdolled
                    // player and stays lowered for later hits: 250, then 225, then 202.5.
                    Impulse *= 0.9f;
                    PlrRagdoll.AddForce(dir * Impulse);
                }
                else if (angle < 90f - SweetAngle || angle > 90f + SweetAngle)
                {
                    if (!PlrRagdoll.IsRagdolled)
                    {
                        PlayerShield plrShield = PlrRagdoll.GetComponent<PlayerShield>();
                        // An active shield is used up here, but the knockout events below still
                        // fire.
                        if (plrShield != null && plrShield.ShieldActive)
                        {
                            plrShield.Consume(false);
                        }

                        EventManager.FireKnockout();
                        EventManager.FireKnockoutDetailed(
                            new KnockoutEventArgs(ObstacleRsc.BigBall.ToString().ToLower()));
                    }

                    PlrRagdoll.AddForce(dir * Impulse);
                }
                else
                {
                    PlrMove.Bounce(dir * JumpMult);
                }
            }
            else
            {
                LogWrap.LogError("Contact points are null on " + name);
            }
        }
    }
}

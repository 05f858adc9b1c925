using UnityEngine;

/// <summary>
/// Added to each ragdoll bone so impacts play hit sounds.
/// </summary>
public class PlayerPart : MonoBehaviour
{
    PlayerAudio PlrAudio;

    public void SetAudio(PlayerAudio plrAudio)
    {
        PlrAudio = plrAudio;
    }

    const float ImpMagMax = 10f;

    // Called on collision impacts only (we're not a trigger)
    void OnCollisionEnter(Collision c)
    {
        float mag = c.impulse.magnitude;
        // Impulse is scaled by 10 so an impulse of 5 gives 0.5; values above 10 give more than 1.
        // SetAudio must run first or this throws.
        if (mag > 0f) PlrAudio.Hit(mag / ImpMagMax);
    }
}

/*
 * Step handlers that PlayerNet adds to every remote avatar; each method returns without doing
 * anything.
 */
using Crystal;
using UnityEngine;

namespace ObstaclesVs
{
    public class PlayerAudio : MonoBehaviour
    {
        public void StepLeft()
        {
        }

        public void StepRight()
        {
        }

        public void StepOrdered(AudioSource src)
        {
        }
    }
}

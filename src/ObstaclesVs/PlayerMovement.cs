using UnityEngine;

// Empty remote class to pass with SetRootMotion RPC call
namespace ObstaclesVs
{
    /// <summary>
    /// Holds only the root-motion flag that remote puppets need.
    /// </summary>
    public class PlayerMovement : MonoBehaviour
    {
        public bool IsRootMotion { get; private set; }

        public void SetRootMotion(int enable)
        {
            // Any non-zero value counts as enabled, matching the int sent over RPC.
            IsRootMotion = enable != 0;
        }
    }
}

// Stand-in for the PermissionPlease Android plug-in (the device's permission dialog): the user's
// answer comes from the host (StandIn: PermissionPlease.Answer, the example's `permit` command).
using System;

namespace Plugins.Android.PermissionPlease
{
    public class PermissionPlease : UnityEngine.MonoBehaviour
    {
        public enum AndroidPermission { RECORD_AUDIO }

        /// <summary>What the user answers the next dialogs (host only; granted by default).</summary>
        public static bool Answer = true;

        /// <summary>Shows the dialog for the permission and calls back with the user's answer.</summary>
        public static void GrantPermission(AndroidPermission permission, Action<bool> requestCallback = null, bool enableLogging = false)
        {
            if (enableLogging) UnityEngine.Debug.Log("PermissionPlease: " + permission + (Answer ? " granted" : " denied"));
            requestCallback?.Invoke(Answer);
        }
    }
}

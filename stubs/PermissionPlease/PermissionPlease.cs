// Stand-in for the PermissionPlease Android plug-in (a device's permission dialog): the answer
// comes from the host. Filled by issue 9.
using System;

namespace Plugins.Android.PermissionPlease
{
    public class PermissionPlease : UnityEngine.MonoBehaviour
    {
        public enum AndroidPermission { RECORD_AUDIO }

        public static void GrantPermission(AndroidPermission permission, Action<bool> requestCallback = null, bool enableLogging = false)
        {
            throw new NotImplementedException("issue 9");
        }
    }
}

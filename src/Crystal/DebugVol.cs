/*
 * On Start, logs every box and sphere collider on this object and its children as one message
 * under the Crystal category. Each line gives the collider's size or radius, its lossy scale and
 * the value of Vol (). Nothing prints unless that category's flag is on.
 */
using UnityEngine;

namespace Crystal {
  [RequireComponent (typeof (BoxCollider))]
  [RequireComponent (typeof (SphereCollider))]
  public class DebugVol : MonoBehaviour {
    private void Start () {
      TestVol ();
    }

    private void TestVol () {
      LogWrap wrapper = new LogWrap (LogCat.Crystal);
      wrapper.AppendLineFormat ("TestVol () on {0}:", name);
      foreach (BoxCollider col in GetComponentsInChildren <BoxCollider> ()) {
        wrapper.AppendLineFormat (" Box collider size = {0:F3}, lossy scale = {1:F3}, vol = {2:F3}", col.size, col.transform.lossyScale, col.Vol ());
      }

      foreach (SphereCollider col in GetComponentsInChildren <SphereCollider> ()) {
        wrapper.AppendLineFormat (" Sphere collider radius = {0:F3}, lossy scale = {1:F3}, vol = {2:F3}", col.radius, col.transform.lossyScale, col.Vol ());
      }

      // Output sends the whole buffer as a single log entry instead of one entry per collider.
      wrapper.Output ();
    }
  }
}

/*
 * Captures a single screen texture synchronously: Activate destroys any previous texture and
 * stores a new one from GetScreen in Tex, with IsCapturing true only during that call.
 */
namespace Crystal {
  using UnityEngine;
  using Debug = UnityEngine.Debug;

  public class CaptureImg : Capture, ICapture {
    public Texture2D Tex { get; private set; }

    private void OnDestroy() {
      Deactivate();
    }

    public void Activate() {
      if (!IsCapturing) {
        Clear();
        RunCapture();
      }
    }
    public void Deactivate() {
      IsCapturing = false;
      Clear();
    }
    public void Clear() {
      if (Tex != null) {
        Destroy(Tex);
        Tex = null;
      }
    }

    private void RunCapture() {
      IsCapturing = true;
      Tex = GetScreen();
      IsCapturing = false;
    }
  }
}

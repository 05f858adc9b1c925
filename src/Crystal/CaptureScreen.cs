/*
 * Saves a screenshot to the persistent data folder on each press of KeyCapture, numbering files
 * per instance, such as Screen0.png, then Screen1.png.
 */
namespace Crystal {
  using System.IO;
  using UnityEngine;

  public class CaptureScreen : MonoBehaviour {
    private const string Ext = ".png";
    [SerializeField] private KeyCode KeyCapture = KeyCode.C;
    [SerializeField] private int SuperSize = 1;
    [SerializeField] private string Filename = "Screen";
    private int idx;

    private void Update() {
      if (Input.GetKeyDown(KeyCapture)) {
        Activate();
      }
    }

    public void Activate() {
      string path = Application.persistentDataPath + Path.DirectorySeparatorChar + Filename + idx + Ext;
      // SuperSize multiplies the output resolution; 2 saves at twice the screen size.
      ScreenCapture.CaptureScreenshot(path, SuperSize);
      idx++;
      LogWrap.Log(LogCat.Capture, "Saved captured image to " + path);
    }
  }
}

/*
 * On each press of KeyCapture, grabs the screen through the sibling CaptureImg and saves it as a
 * PNG numbered by an increasing id.
 */
namespace Crystal {
  using UnityEngine;

  public class CaptureDemo : MonoBehaviour {
    [SerializeField] private KeyCode KeyCapture = KeyCode.C;
    private CaptureImg capImg;
    private int id;

    private void Awake() {
      capImg = GetComponent<CaptureImg>();
      Capture.Filename = "Cap";
    }
    private void Update() {
      if (Input.GetKeyDown(KeyCapture)) {
        Activate();
      }
    }

    private void Activate() {
      capImg.Activate();
      capImg.SaveToPng(capImg.Tex, id);
      id++;
    }
  }
}

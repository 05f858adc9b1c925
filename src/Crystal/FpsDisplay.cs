/*
 * Shows the frame rate over the last UpdateInterval and the average since Start in two Text
 * fields, colored red below 10, yellow below 30 and green otherwise.
 */
namespace Crystal {
  using UnityEngine;
  using UnityEngine.UI;

  public class FpsDisplay : MonoBehaviour {
    [SerializeField] private Text TxtCurr;
    [SerializeField] private Text TxtAvg;
    [SerializeField] private float UpdateInterval = 1.0f;
    [SerializeField] private string FpsFormat = "{0:F1}";

    private float accum = 0;
    private float frames = 0;
    private float timeLeft;
    private float totAccum = 0;
    private float totFrames;

    private void Start() {
      timeLeft = UpdateInterval;
    }
    private void Update() {
      if (Time.timeScale != 0 && Time.deltaTime != 0) {
        // Dividing by timeScale recovers real time, so a deltaTime of 0.008 at timeScale 0.5
        // counts as 0.016 s; frames while paused are skipped.
        float deltaReal = Time.deltaTime / Time.timeScale;
        timeLeft -= deltaReal;
        accum += deltaReal;
        frames++;
        totAccum += deltaReal;
        totFrames++;

        if (timeLeft <= 0) {
          // For example, 60 frames over 1.0 s of real time give 60 FPS.
          float fps = accum == 0 ? 0 : frames / accum;
          TxtCurr.text = string.Format("FPS: " + FpsFormat, fps);
          TxtCurr.color = GetColor(fps);
          timeLeft = UpdateInterval;
          accum = 0;
          frames = 0;

          float avg = totAccum == 0 ? 0 : totFrames / totAccum;
          TxtAvg.text = string.Format("Avg: " + FpsFormat, avg);
          TxtAvg.color = GetColor(avg);

          SendToTop();
        }
      }
    }

    private Color GetColor(float fps) {
      return fps < 10 ? Color.red : fps < 30 ? Color.yellow : Color.green;
    }
    private void SendToTop() {
      // Moving to the last sibling makes the display draw over other UI under the same parent;
      // this needs a parent transform.
      if (transform.parent.GetChild(transform.parent.childCount - 1) != transform) {
        transform.SetAsLastSibling();
      }
    }
  }
}

/*
 * Records a burst of screen frames and encodes them into a GIF on a worker thread. Activate clears
 * earlier data and starts RunGrab, which stores up to Count screenshots from GetScreen, one per
 * Interval. SaveToGif waits for capture to end, copies every texture's pixels on the main thread,
 * then hands the copies to SaveToGifThr on a new thread. ClearCor and the thread share IsRendering
 * and stopThread: ClearCor asks the thread to stop and waits for IsRendering to drop before
 * destroying textures.
 */
namespace Crystal {
  using System;
  using System.Collections;
  using System.IO;
  using System.Threading;
  using UnityEngine;
  using Moments.Encoder;

  public class CaptureAnim : Capture, ICapture {
    public Texture2D[] Textures { get; private set; }

    public bool IsRendering { get; private set; }
    public float Progress { get; private set; }
    public string FilePath { get; private set; }
    public string FilePathNoExt { get { return GetSavePath(); } }

    [SerializeField] private int Count = 30;
    [SerializeField] private float FirstInterval = 0.2f;
    [SerializeField] private float Interval = 0.1f;
    [SerializeField] [Range(1, 100)] private int Quality = 50;

    private int idx;
    private GifEncoder encoder;
    private Thread renderThread;
    private bool stopThread;

    protected override void Awake() {
      base.Awake();
      // Both intervals are reset together even when only one of them was invalid.
      if (Interval <= 0 || FirstInterval <= 0) {
        FirstInterval = Interval = 0.1f;
        LogWrap.LogError("Capture interval cannot be <= 0, resetting to " + Interval);
      }
      if (Count <= 0) {
        Count = 2;
        LogWrap.LogError("Capture count cannot be <= 0, resetting to " + Count);
      }
    }
    private void OnDestroy() {
      Deactivate();
    }

    public void Activate() {
      if (!IsCapturing) {
        Clear();
        Textures = new Texture2D[Count];
        idx = 0;
        StartCoroutine(RunGrab());
      }
    }
    public void Deactivate() {
      IsCapturing = false;
      Clear();
    }

    private IEnumerator RunGrab() {
      IsCapturing = true;
      while (IsCapturing && idx < Count) {
        Textures[idx] = GetScreen();
        idx++;
        yield return new WaitForSeconds(Interval);
      }
      IsCapturing = false;
    }

    public void Clear() {
      // Coroutines cannot start on an inactive GameObject, so nothing is cleared while it is
      // inactive.
      if (gameObject.activeSelf) {
        StartCoroutine(ClearCor());
      }
    }
    private IEnumerator ClearCor() {
      if (IsRendering) {
        stopThread = true;
      }

      // wait for the render thread to stop before destroying textures
      while (IsRendering) {
        yield return null;
      }
      if (Textures != null) {
        for (int i = 0; i < Textures.Length; i++) {
          Destroy(Textures[i]);
        }
        Textures = null;
      }
      Progress = 0;
      FilePath = null;
      stopThread = false;
      renderThread = null;
    }

    public float GetFirstInterval() {
      return FirstInterval;
    }
    public float GetInterval() {
      return Interval;
    }

    public void SaveToGif() {
      StartCoroutine(SaveToGifCor());
    }
    private IEnumerator SaveToGifCor() {
      // A non-empty FilePath means a finished GIF is held; it blocks further renders until
      // ClearCor resets FilePath.
      if (!IsRendering && string.IsNullOrEmpty(FilePath)) {
        // Set before waiting so a second SaveToGif call during the wait is rejected.
        IsRendering = true;

        // get GIF frames from textures
        while (IsCapturing) {
          yield return null;
        }
        if (Textures == null) {
          IsRendering = false;
          yield break;
        }
        string savePath = GetSavePath() + ".gif";
        GifFrame[] frames = new GifFrame[Textures.Length];
        // Frames are built here because texture reads go through the Unity API on the main thread;
        // the worker thread only receives these pixel arrays.
        for (int i = 0; i < frames.Length; i++) {
          frames[i] = new GifFrame() {
            Width = Textures[i].width,
            Height = Textures[i].height,
            Data = Textures[i].GetPixels32()
          };
        }

        // render textures to GIF (slow, threaded)
        if (stopThread) {
          // Reached when a Clear came during the copy; no thread starts, so ClearCor's wait on
          // IsRendering can end.
          IsRendering = false;
        }
        else {
          renderThread = new Thread(() => SaveToGifThr(savePath, frames));
          renderThread.Start();
        }
      }
    }
    private void SaveToGifThr(string savePath, GifFrame[] frames) {
      Progress = 0;
      long t0 = DateTime.UtcNow.Ticks;
      if (File.Exists(savePath)) {
        File.Delete(savePath);
      }

      encoder = new GifEncoder(0, Quality);
      // The first frame is shown for FirstInterval and later frames for Interval: with 0.2 and 0.1
      // the delays are 200 ms, then 100 ms from frame 1 onward.
      encoder.SetDelay(Mathf.RoundToInt(FirstInterval * 1000));
      encoder.Start(savePath);

      LogWrap.LogFormat(LogCat.Crystal, "Beginning anim render at {0} with quality {1}", DateTime.Now, Quality);
      // Checking stopThread on each frame lets ClearCor end the encode early; the file is still
      // finished with the frames added so far.
      for (int i = 0; !stopThread && Textures != null && i < Textures.Length; i++) {
        if (i == 1) {
          encoder.SetDelay(Mathf.RoundToInt(Interval * 1000));
        }
        encoder.AddFrame(frames[i]);
        // Progress lags one frame: with 30 frames it reaches 29/30 here and becomes 1 only after
        // Finish.
        Progress = (float)i / Textures.Length;
      }
      encoder.Finish();
      Progress = 1;

      FilePath = savePath;
      LogWrap.LogFormat(LogCat.Crystal, "Saved anim to {0}, encode time {1}s", FilePath, (DateTime.UtcNow.Ticks - t0) / 10000000.0f);
      // Cleared last, after FilePath is set, so ClearCor waiting on IsRendering sees the finished
      // state.
      IsRendering = false;
    }
    private IEnumerator SaveToPngsCor(string savePath) {
      Progress = 0;
      long t0 = DateTime.UtcNow.Ticks;

      LogWrap.LogFormat(LogCat.Crystal, "Beginning anim render at {0} with quality {1}", DateTime.Now, Quality);
      for (int i = 0; !stopThread && Textures != null && i < Textures.Length; i++) {
        SaveToPng(Textures[i], i);
        Progress = (float)i / Textures.Length;
        yield return null;
      }
      Progress = 1;

      FilePath = savePath;
      LogWrap.LogFormat(LogCat.Crystal, "Saved anim to {0}, encode time {1}s", FilePath, (DateTime.UtcNow.Ticks - t0) / 10000000.0f);
      IsRendering = false;
    }

    public void SetQuality(int quality) {
      // Values outside 1 to 100 are rejected and the previous quality is kept.
      if (quality >= 1 && quality <= 100) {
        Quality = quality;
      }
      else {
        LogWrap.LogError("Capture animation quality must be between 1 and 100 inclusive");
      }
    }
  }
}

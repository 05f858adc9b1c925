// Stand-in for Unity's audio: sources keep clip, volume, pitch, play state and position in game
// time; the microphone's devices and input level come from the host (StandIn.Engine).
using System;
using System.Collections.Generic;

namespace UnityEngine.Audio
{
    public class AudioMixer : Object { }
    public class AudioMixerGroup : Object { }
}

namespace UnityEngine
{
    public enum AudioRolloffMode { Logarithmic, Linear, Custom }

    public class AudioClip : Object
    {
        public float length = 1f;
        /// <summary>A clip the microphone records into.</summary>
        [NonSerialized] internal bool microphone;
    }

    public class AudioListener : Behaviour { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public float pitch = 1f;
        public bool loop;
        public bool playOnAwake = true;
        public float spatialBlend;
        public float minDistance = 1f;
        public float maxDistance = 500f;
        public float dopplerLevel = 1f;
        public AudioRolloffMode rolloffMode;
        public Audio.AudioMixerGroup outputAudioMixerGroup;
        [NonSerialized] bool playing;
        [NonSerialized] bool paused;
        [NonSerialized] float startedAt;
        [NonSerialized] float position;

        public bool isPlaying
        {
            get { return playing && !paused && clip != null && (loop || Elapsed < clip.length); }
        }
        float Elapsed { get { return paused ? position : position + (Time.time - startedAt) * Mathf.Abs(pitch); } }
        public float time
        {
            get { return clip == null ? 0f : loop && clip.length > 0 ? Elapsed % clip.length : Mathf.Min(Elapsed, clip.length); }
            set { position = value; startedAt = Time.time; }
        }

        public void Play()
        {
            playing = true;
            paused = false;
            position = 0f;
            startedAt = Time.time;
            if (clip != null) StandIn.Engine.Trace("audio", name + " plays " + clip.name + " (vol " + volume.ToString("0.##") + ")");
        }
        public void PlayDelayed(float delay) { Play(); startedAt = Time.time + delay; }
        /// <summary>
        /// The time is ignored here and play starts at once, unlike Unity, which starts at the
        /// given audio time.
        /// </summary>
        public void PlayScheduled(double time) { Play(); }
        public void Stop() { playing = false; paused = false; position = 0f; }
        public void Pause()
        {
            if (!playing || paused) return;
            position = Elapsed;
            paused = true;
        }
        public void UnPause()
        {
            if (!paused) return;
            paused = false;
            startedAt = Time.time;
        }
        public void PlayOneShot(AudioClip c) { PlayOneShot(c, 1f); }
        /// <summary>
        /// In this stub the one-shot does nothing: it changes no play state and writes no trace.
        /// Unity plays the clip alongside the source's current sound.
        /// </summary>
        public void PlayOneShot(AudioClip c, float volumeScale) { }
        public static void PlayClipAtPoint(AudioClip c, Vector3 position, float volume = 1f)
        {
            if (c != null) StandIn.Engine.Trace("audio", c.name + " plays at " + position);
        }

        /// <summary>Samples of what plays: the microphone's level for a recording clip, else silence.</summary>
        public void GetOutputData(float[] samples, int channel)
        {
            bool mic = isPlaying && clip != null && clip.microphone && Microphone.IsRecording(null);
            for (int i = 0; i < samples.Length; i++)
                samples[i] = mic ? (i % 2 == 0 ? Microphone.Level : -Microphone.Level) : 0f;
        }

        internal override void OnActivated() { if (playOnAwake && clip != null && enabled && !playing) Play(); }
    }

    public static class Microphone
    {
        /// <summary>The device names; the host says whether a microphone is present.</summary>
        public static string[] devices { get; internal set; } = new string[0];
        /// <summary>The input level the host sets (0 to 1).</summary>
        internal static float Level;
        static float startedAt = -1f;
        static int frequency;
        static int lengthSec;

        public static AudioClip Start(string deviceName, bool loop, int lengthSec, int frequency)
        {
            if (devices.Length == 0)
            {
                Debug.LogError("Microphone.Start: no microphone device is present");
                return null;
            }
            startedAt = Time.realtimeSinceStartup;
            Microphone.frequency = frequency;
            Microphone.lengthSec = lengthSec;
            return new AudioClip { name = "Microphone", length = lengthSec, microphone = true };
        }
        public static void End(string deviceName) { startedAt = -1f; }
        public static bool IsRecording(string deviceName) { return startedAt >= 0f; }
        /// <summary>The sample the recording has reached in its looping clip.</summary>
        public static int GetPosition(string deviceName)
        {
            if (startedAt < 0f) return 0;
            double elapsed = Time.realtimeSinceStartup - startedAt;
            return (int)(elapsed * frequency % (lengthSec * (double)frequency));
        }
    }
}

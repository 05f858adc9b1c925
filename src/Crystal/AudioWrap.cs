/*
 * Static helpers that create preset AudioSource components and send playback through per-category
 * mute flags. Each call that starts or resumes sound first checks GetMute for its AudCat and does
 * nothing when muted or when the source or clip is null, while Pause and Stop ignore mute so sound
 * can still be halted. FadeIn and FadeOut are coroutines the caller runs with StartCoroutine,
 * stepping volume once per frame around Play and Stop.
 */
namespace Crystal {
  using System.Collections;
  using UnityEngine;
  using UnityEngine.Audio;

  public static class AudioWrap {

    /// <summary>
    /// Read at each play call, so changing a flag affects only later plays; sound already playing
    /// keeps going.
    /// </summary>
    public static bool MuteMusic;
    public static bool MuteSfx;

    /// <summary>
    /// Rolloff is linear between minDist and maxDist, a spatialBlend of 0 leaves the source fully
    /// 2D, and playOnAwake is off so nothing sounds until a Play helper runs.
    /// </summary>
    public static AudioSource AddSource(GameObject obj, AudioMixerGroup mixGroup = null, float minDist = 1.0f, float maxDist = 500, float spatialBlend = 0, float vol = 1.0f, float doppler = 1.0f) {
      AudioSource source = obj.AddComponent<AudioSource>();
      source.playOnAwake = false;
      source.outputAudioMixerGroup = mixGroup;
      source.minDistance = minDist;
      source.maxDistance = maxDist;
      source.rolloffMode = AudioRolloffMode.Linear;
      source.spatialBlend = spatialBlend;
      source.volume = vol;
      source.dopplerLevel = doppler;
      return source;
    }

    public static IEnumerator FadeIn(AudCat cat, AudioSource src, AudioClip clip, bool loop, float fadeTime) {
      if (!GetMute(cat) && src != null && clip != null) {
        if (fadeTime > 0) {
          src.volume = 0;
          Play(cat, src, clip, loop);

          float elapsed = 0;
          while (elapsed < fadeTime) {
            yield return null;
            elapsed += Time.deltaTime;
            // Linear ramp: with fadeTime 2, an elapsed time of 0.5 gives volume 0.25; the fade
            // always targets 1, not the volume passed to AddSource.
            src.volume = elapsed / fadeTime;
          }
          src.volume = 1;
        }
        else {
          Play(cat, src, clip, loop);
        }
      }
    }
    public static IEnumerator FadeOut(AudioSource src, float fadeTime) {
      if (src != null) {
        if (fadeTime > 0) {
          float elapsed = 0;
          while (elapsed < fadeTime) {
            yield return null;
            elapsed += Time.deltaTime;
            src.volume = (fadeTime - elapsed) / fadeTime;
          }

          Stop(src);
          // Restored after stopping so the next Play is heard at full volume.
          src.volume = 1;
        }
        else {
          Stop(src);
        }
      }
    }

    private static bool GetMute(AudCat cat) {
      // Any category other than Music or Sfx is never muted.
      return (cat == AudCat.Music) ? MuteMusic : (cat == AudCat.Sfx) ? MuteSfx : false;
    }

    public static void Play(AudCat cat, AudioSource src, AudioClip clip) {
      if (!GetMute(cat) && src != null && clip != null) {
        src.clip = clip;
        src.Play();
      }
    }
    public static void Play(AudCat cat, AudioSource src, AudioClip clip, bool loop) {
      if (!GetMute(cat) && src != null && clip != null) {
        src.clip = clip;
        src.loop = loop;
        src.Play();
      }
    }
    /// <summary>
    /// Plays whatever clip is already assigned to the source.
    /// </summary>
    public static void PlayDelayed(AudCat cat, AudioSource src, float delay) {
      if (!GetMute(cat) && src != null) {
        src.PlayDelayed(delay);
      }
    }
    public static void PlayOneShot(AudCat cat, AudioSource src, AudioClip clip, float volScale = 1.0f) {
      if (!GetMute(cat) && src != null && clip != null) {
        src.PlayOneShot(clip, volScale);
      }
    }
    public static void PlayScheduled(AudCat cat, AudioSource src, double time) {
      if (!GetMute(cat) && src != null) {
        src.PlayScheduled(time);
      }
    }
    public static void PlayClipAtPoint(AudCat cat, AudioClip clip, Vector3 pos, float vol = 1) {
      if (!GetMute(cat) && clip != null) {
        AudioSource.PlayClipAtPoint(clip, pos, vol);
      }
    }
    public static void Pause(AudioSource src) {
      if (src != null) {
        src.Pause();
      }
    }
    public static void Stop(AudioSource src) {
      if (src != null) {
        src.Stop();
      }
    }
    public static void UnPause(AudCat cat, AudioSource src) {
      if (!GetMute(cat) && src != null) {
        src.UnPause();
      }
    }
  }
}

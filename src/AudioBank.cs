/*
 * Holds the audio mixer, its mixer groups and a few shared clips in one asset, reached through a
 * static reference that Init loads from resources.
 */
using Crystal;
using UnityEngine;
using UnityEngine.Audio;

[CreateAssetMenu(fileName = "AudioBank", menuName = "Obstacles/Audio Bank")]
public class AudioBank : ScriptableObject
{
    /// <summary>
    /// Stays null until Init has run, so callers must call Init before reading it.
    /// </summary>
    public static AudioBank Get;

    public AudioMixer AudMixer;
    public AudioMixerGroup GrpAvatar;
    public AudioMixerGroup GrpMusic;
    public AudioMixerGroup GrpObstacle;
    public AudioMixerGroup GrpSfx;
    public AudioMixerGroup GrpUI;
    public AudioClip ButtonDown;
    public AudioClip ButtonUp;
    public AudioClip ShieldBreak;
    public AudioClip Wriggle;
    [Range(0, 1)] public float WriggleVol = 1;

    public static void Init()
    {
        Get = (AudioBank)Util.LoadResourceSO("Audio/Bank/AudioBank");
    }
}

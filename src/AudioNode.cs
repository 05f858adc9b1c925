/*
 * Drives the sibling AudioSource for one audio category, following global mute, pause, unpause and
 * time-scale events only while enabled. Awake stops the source, and Start plays it through
 * AudioWrap when PlayOnStart is set. Muting saves the current volume in RunVol and unmuting
 * restores it. A time-scale change multiplies pitch by the ratio of the new scale to the old.
 */
using Crystal;
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class AudioNode : MonoBehaviour
{
    [SerializeField] private AudCat Cat;
    private AudioSource Src;
    private float RunVol = 1;
    public bool PlayOnStart = true;

    private void Awake()
    {
        Src = GetComponent<AudioSource>();
        Stop();
    }

    private void OnEnable()
    {
        EventManager.OnMute += Mute;
        EventManager.OnPause += Pause;
        EventManager.OnUnpause += Unpause;
        EventManager.OnTimeScale += TimeScale;
    }

    private void OnDisable()
    {
        EventManager.OnMute -= Mute;
        EventManager.OnPause -= Pause;
        EventManager.OnUnpause -= Unpause;
        EventManager.OnTimeScale -= TimeScale;
    }

    private void Start()
    {
        if (PlayOnStart) Play();
    }

    private void Mute(MuteEventArgs e)
    {
        if (Cat == e.Cat)
        {
            if (e.Mute)
            {
                RunVol = Src.volume;
                Src.volume = 0;
            }
            else
            {
                Src.volume = RunVol;
            }
        }
    }

    public void Play()
    {
        AudioWrap.Play(Cat, Src, Src.clip);
    }

    private void Stop()
    {
        AudioWrap.Stop(Src);
    }


    /// <summary>
    /// Should not control in FixedUpdate due to inconsistent calls.
    /// Eg with AddForce, no need to account for deltaTime etc.
    /// If change in Update, only after check that not paused (time scale 0).
    /// </summary>
    public void ModifyPitch(float mult)
    {
        Src.pitch *= mult;
    }

    public void SkipTo(float normalisedTime)
    {
        if (Src.clip == null)
        {
            LogWrap.LogError("No clip linked on " + name);
            return;
        }

        // A normalised time of 0.5 on a 10 second clip seeks to 5 seconds.
        Src.time = normalisedTime * Src.clip.length;
    }

    // The following three are for in game pausing only.
    private void Pause()
    {
        if (!IsMute()) Src.Pause();
    }

    private void Unpause(UnpauseEventArgs e)
    {
        if (!IsMute()) Src.UnPause();
    }

    private void TimeScale(TimeScaleEventArgs e)
    {
        // Changes to or from zero are skipped, which leaves pitch as it was across a pause and
        // avoids dividing by zero. For example, From 1 To 0.5 halves the pitch.
        if (e.From != 0 && e.To != 0) ModifyPitch(e.To / e.From);
    }

    public bool IsMute()
    {
        return Cat == AudCat.Sfx && Settings.GetMuteSfx() ||
               Cat == AudCat.Music && Settings.GetMuteMusic();
    }
}

/*
 * Shows the move tutorial: until the player has acknowledged it, which is saved per mode in
 * PlayerPrefs, Start raises a modal message. Once the message closes, the icon starts alternating
 * between passive and active sprites. Update destroys the object once the player performs the
 * move: a single held input off the GUI in non-Scream modes, or a scream above threshold once the
 * message is done. In Versus the object is destroyed in Awake. The static flags are shared with
 * other code.
 */
using System;
using System.Collections;
using Crystal;
using UnityEngine;
using UnityEngine.UI;

///<summary>Move tutorial for a core mechanic.</summary>
public class TutorialMove : MonoBehaviour
{
    /// <summary>
    /// True only for AutorunTime seconds after Start, and cleared by Deactivate.
    /// </summary>
    public static bool Autorun { get; private set; }

    ///<summary>Sprites for animating the tutorial.</summary>
    [SerializeField] private Sprite SprFinger;
    [SerializeField] private Sprite SprFingerTap;
    [SerializeField] private Sprite SprInhale;
    [SerializeField] private Sprite SprExhale;
    [SerializeField] private float AnimTime = 0.5f;

    private Image ImgTute;
    private AudioSource AudSrc;
    private const float AutorunTime = 1.5f;

    public const string TuteMoveTitle = "TuteMoveTitle";

    /// <summary>
    /// Scream mode has its own text key; other modes pick the 3D variant when pressure input is
    /// available.
    /// </summary>
    public static string TuteMoveBody
    {
        get
        {
            var mode = Settings.Mode;
            if (mode == GameMode.Scream)
                return "TuteMoveSc";
            else
                return XInput.IsPressure() ? "TuteMove3D" : "TuteMove";
        }
    }

    /// <summary>
    /// Each mode stores its own acknowledgement, so dismissing the message in one mode leaves the
    /// other unmarked.
    /// </summary>
    public static string TuteKey
    {
        get
        {
            return (Settings.Mode == GameMode.Scream) ?
                "ffc75010" : "ffc75000";
        }
    }

    public static bool IsMsgDone { get; private set; }

    private void Awake()
    {
        ImgTute = GetComponent<Image>();
        ImgTute.sprite = GetPassive();
        AudSrc = GetComponent<AudioSource>();
        AudSrc.volume = 0.55f;
        // An unset key reads as 0, so on first run the flag is false and the message is shown.
        IsMsgDone = Convert.ToBoolean(PlayerPrefs.GetInt(TuteKey));
        if (Versus.Active)
            Deactivate();
    }

    private void OnEnable()
    {
        EventManager.OnModalMsgClosed += ModalMsgClosed;
    }

    private void OnDisable()
    {
        EventManager.OnModalMsgClosed -= ModalMsgClosed;
    }

    private void Deactivate()
    {
        Autorun = false;
        IsMsgDone = true;
        Destroy(gameObject);
    }

    private IEnumerator Start()
    {
        if (IsMsgDone)
            StartCoroutine(AnimateIcon());
        else
        {
            EventManager.FireModalMsg(new ModalMsgEventArgs(true,
                TuteMoveTitle, TuteMoveBody, ModalMsgId.TuteMove));
        }

        Autorun = true;
        yield return new WaitForSeconds(AutorunTime);
        Autorun = false;
    }

    private void Update()
    {
        bool gui = XInput.IsGuiSelected();
        int heldCount = XInput.HeldCount();
        var mode = Settings.Mode;
        // The debug move counts only after the message is done.
        if ((mode != GameMode.Scream && !gui && heldCount == 1) ||
            (mode == GameMode.Scream && Scream.IsAboveThreshold() && IsMsgDone) ||
            (DebugInput.IsMove && IsMsgDone))
        {
            Deactivate();
        }
    }

    private void ModalMsgClosed(ModalMsgClosedEventArgs e)
    {
        if (e.Id == ModalMsgId.TuteMove)
        {
            IsMsgDone = true;
            PlayerPrefs.SetInt(TuteKey, Convert.ToInt32(IsMsgDone));
            StartCoroutine(AnimateIcon());
        }
    }

    private IEnumerator AnimateIcon()
    {
        // Toggling starts from whichever sprite is currently shown.
        bool iconActive = ImgTute.sprite == GetActive();
        float startTime = Time.time;

        while (isActiveAndEnabled)
        {
            yield return new WaitForSeconds(AnimTime);
            if (iconActive)
                ImgTute.sprite = GetPassive();
            else
            {
                ImgTute.sprite = GetActive();
                // Starting from passive with AnimTime 0.5, active frames fall at about 0.5, 1.5,
                // 2.5 and 3.5 seconds, so the sound first plays at 3.5.
                if (Time.time > startTime + 3)
                    AudioWrap.Play(AudCat.Sfx, AudSrc, AudSrc.clip);
            }
            iconActive = !iconActive;
        }
    }

    private Sprite GetActive()
    {
        return (Settings.Mode == GameMode.Scream) ? SprExhale : SprFingerTap;
    }

    private Sprite GetPassive()
    {
        return (Settings.Mode == GameMode.Scream) ? SprInhale : SprFinger;
    }
}

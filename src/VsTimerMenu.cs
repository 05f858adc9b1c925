/*
 * Counts down from five on screen as soon as it starts, replaying the loop tweens on each tick and
 * playing a timeout sound at zero. One second after zero it forces a knockout with the timer
 * reason. A versus result event destroys the menu one frame later, which also stops the countdown
 * coroutine.
 */
using Crystal;
using UnityEngine;
using UnityEngine.UI;

public class VsTimerMenu : Photon.PunBehaviour
{
    #region properties
    [SerializeField] Text TxtTimer; // ref
    [SerializeField] TweenCollection TwnTimer; // ref
    [SerializeField] AudioSource AudTimeout; // ref
    int TimeLeft = 5;
    #endregion

    #region events

    void OnEnable()
    {
        EventManager.OnVsResult += OnVsResult;
    }

    void OnDisable()
    {
        EventManager.OnVsResult -= OnVsResult;
    }
    #endregion

    #region methods

    void Start() 
    {
        StartCoroutine(RunTimer());
    }

    System.Collections.IEnumerator RunTimer()
    {
        TxtTimer.text = TimeLeft.ToString();
        TwnTimer.RunTweenLoops();
        // Shows 5, 4, …, 0, one step per second, so zero appears after five seconds and the
        // knockout comes at six.
        while (TimeLeft > 0)
        {
            yield return new WaitForSeconds(1f);
            TimeLeft--;
            TxtTimer.text = TimeLeft.ToString();
            TwnTimer.RunTweenLoops();
            if (TimeLeft == 0)
            { // Timeout sound
                AudioWrap.Play(AudCat.Sfx, AudTimeout, AudTimeout.clip);
            }
        }
        yield return new WaitForSeconds(1f); 
        Player.ForceKnockout(Versus.KoReasonTimer);
      
    }

    void OnVsResult(VsResultEventArgs e)
    {
        // Destruction is deferred by one frame through a coroutine instead of happening inside the
        // handler.
        StartCoroutine(DestroyDelayed());
    }
    
    System.Collections.IEnumerator DestroyDelayed()
    {
        yield return null;
        Destroy(gameObject);
    }
    #endregion
}

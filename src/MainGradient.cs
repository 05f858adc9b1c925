/*
 * Plays the attached tween collection's outros when play starts and its intros on restart, and
 * listens for those events only while enabled.
 */
using UnityEngine;
using Crystal;

public class MainGradient : MonoBehaviour {
    private TweenCollection TwnCol;

    private void Awake () {
        TwnCol = GetComponent <TweenCollection> ();
    }

    private void OnEnable () {
        EventManager.OnPlay += OnPlay;
        EventManager.OnRestart += OnRestart;
    }

    /// <summary>
    /// Unsubscribing here stops the shared events from calling this object while it is disabled.
    /// </summary>
    private void OnDisable () {
        EventManager.OnPlay -= OnPlay;
        EventManager.OnRestart -= OnRestart;
    }

    private void OnPlay () {
        TwnCol.RunTweenOuts ();
    }

    private void OnRestart () {
        TwnCol.RunTweenIns ();
    }
}

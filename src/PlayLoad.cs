/*
 * While enabled, each post-play event runs the referenced tween collection's out-tweens, and
 * Deactivate destroys the whole game object.
 */
using UnityEngine;
using Crystal;

public class PlayLoad : MonoBehaviour
{
    [SerializeField] TweenCollection TwnLoad;// ref

    #region events

    void OnEnable()
    {
        EventManager.OnPostPlay += RunTweenOuts;
    }

    void OnDisable()
    {
        // Unsubscribing here stops a disabled object from still reacting to post-play events.
        EventManager.OnPostPlay -= RunTweenOuts;
    }
    

    #endregion

    #region methods

    public void Deactivate()
    {
        Destroy(gameObject);
    }

    void RunTweenOuts()
    {
        TwnLoad.RunTweenOuts();
    }
    #endregion



 
}

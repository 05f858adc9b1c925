/*
 * On Awake, pushes the serialized back event onto MainCanvas only if it has inspector-assigned
 * listeners.
 */
using UnityEngine;
using UnityEngine.Events;

public class BackMenu : MonoBehaviour
{
    [SerializeField] UnityEvent EvtBack;

    protected virtual void Awake() {
        PushBackMenu();
    }

    protected void PushBackMenu() {
        if(EvtBack.GetPersistentEventCount() > 0) {
            MainCanvas.PushBackMenu(EvtBack);
        }
    }
}

/*
 * Shows a wait message tagged with an id and removes itself when a wait event disables that id.
 * Set gives the id and an optional message key. OnWait can swap the message and then destroy the
 * object at once or after a delay.
 */
using UnityEngine;
using Crystal;

public class WaitMenu : MonoBehaviour
{
    #region properties

    [SerializeField] LocText LocMsg; 
    public string Id { get; private set; } 
    #endregion
    #region events

    void OnEnable()
    {
        EventManager.OnWait += OnWait;
    }

    void OnDisable()
    {
        EventManager.OnWait -= OnWait;
    }

    #endregion

    #region methods
    void Deactivate()
    {
        Destroy(gameObject);
    }

    System.Collections.IEnumerator DeactivateAfter(float delay)
    {
        yield return new WaitForSeconds(delay);
        Deactivate();
    }

    public void Set(string id, string locKey)
    {
        Id = id;
        // A null key keeps whatever message the text already shows.
        if (locKey != null)
        {
            LocMsg.SetKey(locKey);
        }
    }

    void OnWait(WaitEventArgs e) 
    {
        // Enable events and events for other ids are ignored.
        if (!e.Enable && e.Id == Id)
        {
            if (e.LocKey != null)
            {
                LocMsg.SetKey(e.LocKey);
            }
            // A zero or negative delay destroys the object immediately.
            if (e.DeactivateDelay > 0f)
            {
                StartCoroutine(DeactivateAfter(e.DeactivateDelay));
            }
            else
            {
                Deactivate();
            }
        }
    }
    #endregion
}

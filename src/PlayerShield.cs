/*
 * Shows the player's shield as a child object, and the presence of that object is the shield's
 * active state. The shield starts active when the setting is on and shields remain, and shield
 * events switch it on or off. Consume removes it and tells PlayerMovement and the event listeners
 * whether the player survived.
 */
using UnityEngine;

public class PlayerShield : MonoBehaviour
{
    public bool ShieldActive
    {
        get { return Shield != null; }
    }

    GameObject Shield;

    void Awake()
    {
        // Activate if setting is active by default
        if (Shields.UseShield && Shields.Total > 0)
        {
            Activate();
        }
    }

    void OnEnable()
    {
        EventManager.OnShield += OnShield;
    }

    void OnDisable()
    {
        EventManager.OnShield -= OnShield;
    }

    void Activate()
    {
        if (Shield == null)
        {
            Shield = GameObject.Instantiate(Vfx.PfbShield, transform.position, transform.rotation);
            Shield.transform.SetParent(transform);
        }
    }

    void Deactivate()
    {
        if (Shield != null)
        {
            Destroy(Shield);
            // The reference is cleared at once because Destroy is deferred, so ShieldActive reads
            // false immediately.
            Shield = null;
        }
    }

    public void Consume(bool playerSurvived)
    {
        Deactivate();
        // Requires a PlayerMovement component on the same object.
        GetComponent<PlayerMovement>().ShieldConsumed(playerSurvived);
        EventManager.FireShieldConsumed(new ShieldConsumedEventArgs(playerSurvived));
    }

    void OnShield(ShieldEventArgs e)
    {
        if (e.Active)
        {
            Activate();
        }
        else
        {
            Deactivate();
        }
    }
}

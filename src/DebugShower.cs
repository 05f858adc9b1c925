/*
 * Button handlers that fire coin or shield shower events, each built from the serialized Amt,
 * IconRep and UseMult values.
 */
using UnityEngine;

public class DebugShower : MonoBehaviour
{
    [SerializeField] private int Amt = 200;
    [SerializeField] private int IconRep;
    [SerializeField] private bool UseMult;

    public void ClkCoinShower()
    {
        EventManager.FireCoinShower(new CoinShowerEventArgs(Amt, IconRep, UseMult));
    }

    public void ClkShieldShower()
    {
        EventManager.FireShieldShower(new ShieldShowerEventArgs(Amt, IconRep, UseMult));
    }
}

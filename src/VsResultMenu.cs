/*
 * Shows a versus match outcome for the local player and then pays out. DisplayResult stores the
 * winner id and pot and sets the result text and sound. DisplayReward must come after it, since it
 * reads those stored values to fire a coin shower. It then waits, fires game over and destroys the
 * menu.
 */
using UnityEngine;
using Crystal;

public class VsResultMenu : Photon.PunBehaviour
{
    #region privates

    const string VsDraw = "VsDraw";
    const string VsLose = "VsLose";
    const string VsWin = "VsWin";
    [SerializeField] LocText LocResult;
    [SerializeField] AudioSource AudResult;
    [SerializeField] AudioClip ClpWin;
    [SerializeField] AudioClip ClpLose;
    
    /// <summary>
    /// Both stay zero until DisplayResult sets them.
    /// </summary>
    int WinnerId;
    int Pot;
    #endregion

    void Deactivate()
    {
        Destroy(gameObject);
    }

    #region public

    public void DisplayResult(int winnerId, int pot)
    {
        WinnerId = winnerId;
        Pot = pot;

        // The local player's ID decides the outcome; VsResult.DrawId is checked next as the draw marker.
        if (WinnerId == PhotonNetwork.player.ID)
        { // winner
            LocResult.SetKey(VsWin);
            AudioWrap.Play(AudCat.Sfx, AudResult, ClpWin);
        }
        else if (WinnerId == VsResult.DrawId)
        { // draw
            LocResult.SetKey(VsDraw);
            AudioWrap.Play(AudCat.Sfx, AudResult, ClpLose);
        }
        else
        { // loser
            LocResult.SetKey(VsLose);
            AudioWrap.Play(AudCat.Sfx, AudResult, ClpLose);
        }
    }

    public void DisplayReward()
    {
        float delay = 1f;
        // Integer division gives a lower bonus rate for large pots: a pot of 400 gives 50, and 800
        // also gives 50.
        int bonusReward = (Pot >= 500) ? Pot / 16 : Pot / 8;
        if (WinnerId == PhotonNetwork.player.ID)
        { // winner
            // Winners and draws wait 4 seconds before game over; losers wait only the default 1
            // second and get no coin shower.
            delay = 4f;
            EventManager.FireCoinShower(new CoinShowerEventArgs(Pot, bonusReward, false));
        }
        else if (WinnerId == VsResult.DrawId)
        { // draw
            delay = 4f;
            // A draw pays half the pot, truncated, so 301 gives 150, plus the same bonus.
            EventManager.FireCoinShower(new CoinShowerEventArgs(Pot/2, bonusReward, false));
        }
        StartCoroutine(FireGameOver(delay));
    }

    System.Collections.IEnumerator FireGameOver(float delay) 
    {
        yield return new WaitForSeconds(delay);
        EventManager.FireGameOver();
        Deactivate();
    }

    #endregion
}

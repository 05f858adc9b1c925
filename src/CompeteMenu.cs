/*
 * Parents itself under the GameOver-tagged object, or destroys itself if there is none, then fills
 * in competitors loaded by SocialManager, replacing the localized placeholder.
 */
using UnityEngine;
using UnityEngine.UI;
using Crystal;

public class CompeteMenu : MonoBehaviour
{
    [SerializeField] LocText LocCompetitors;
    [SerializeField] Text TxtCompetitors;

    void Start() {
        SetParent();
        SocialManager.LoadCompetitors(gameObject, SetCompetitors);
    }

    void SetParent() {
        GameObject go = GameObject.FindWithTag("GameOver");
        if(go != null) {
            transform.SetParent(go.transform, false);
        } else {
            LogWrap.LogError("Could not find parent menu for Compete Menu");
            Destroy(gameObject);
        }
    }

    void SetCompetitors(string list) {
        Destroy(LocCompetitors);
        TxtCompetitors.text = list;
    }

    public static bool IsAvailable() {
        // With social support and sign-in, Challenge mode passes on a 0.8 roll or else a second
        // 0.5 roll (0.9 overall); other modes pass on a single 0.5 roll.
        return SocialManager.IsSupported && SocialManager.IsAuth && ((Settings.Mode == GameMode.Challenge && UnityEngine.Random.Range(0, 1f) < 0.8f) || UnityEngine.Random.Range(0, 1f) < 0.5f);
    }
}

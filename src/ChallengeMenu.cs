/*
 * Fills a challenge banner with the hard-level image, the level number and a start or win status
 * line.
 */
using UnityEngine;
using UnityEngine.UI;
using Crystal;

public class ChallengeMenu : MonoBehaviour
{
    [SerializeField] Image ImgHard;
    [SerializeField] LocText TxtLevel;
    [SerializeField] LocText TxtStatus;

    public void Set(Chal type, int logicalLevelId) {
        // The image stays shown only for levels that are exact multiples of Challenge.Milestone;
        // nothing here turns it back on.
        if(logicalLevelId % Challenge.Milestone != 0) {
            ImgHard.enabled = false;
        }
        TxtLevel.SetVars(logicalLevelId);
        if(type == Chal.Start) {
            TxtStatus.SetKey("ChStart");
        } else if(type == Chal.Complete) {
            TxtStatus.SetKey("ChWin");
        }
    }

    public void Deactivate() {
        Destroy(gameObject);
    }
}

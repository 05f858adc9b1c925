/*
 * Shows Scream's info in the sibling Text each frame while the mode is Scream. Otherwise it clears
 * the text once and then leaves it empty.
 */
using UnityEngine;
using UnityEngine.UI;

public class DebugScream : MonoBehaviour
{
    private Text TxtScream;

    private void Awake()
    {
        TxtScream = GetComponent<Text>();
    }

    private void Update()
    {
        if (Settings.Mode == GameMode.Scream)
        {
            TxtScream.text = Scream.GetInfo();
        }
        else if (TxtScream.text != string.Empty)
        {
            TxtScream.text = string.Empty;
        }
    }
}

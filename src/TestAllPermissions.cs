/*
 * Builds one button per permission enum value by cloning a template under a content parent,
 * labelling it with the value's name.
 */
using Plugins.Android.PermissionPlease;
using UnityEngine;
using UnityEngine.UI;

public class TestAllPermissions : MonoBehaviour
{
    public Button baseButton;
    public Transform content;
    // Start is called before the first frame update
    void Start()
    {
        foreach(PermissionPlease.AndroidPermission permission in System.Enum.GetValues(typeof(PermissionPlease.AndroidPermission)))
        {
            var button = Instantiate<Button>(baseButton, content);
            button.GetComponentInChildren<Text>().text = permission.ToString();
            // Each iteration's permission is captured separately, so every button requests its own
            // value.
            button.onClick.AddListener(() => PermissionPlease.GrantPermission(permission, null, true));
            button.gameObject.SetActive(true);
        }
    }
}

/*
 * Defines one avatar as an asset: its name, theme, the controllers for play, intro and prize, its
 * lock, its info text and one link per store. GetLink returns the link that matches the running
 * platform and the Android store flags.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "AvatarDef", menuName = "Obstacles/Avatar Definition")]
public class AvatarDef : ScriptableObject
{
  public string Name;
  public ThemeRsc Theme;
  public ControllerRsc Controller = ControllerRsc.Robot;
  public ControllerRsc IntroController = ControllerRsc.RobotIntro;
  public ControllerRsc PrizeController = ControllerRsc.RobotPrize;
  public AvatarLock Lock;
  public string Info;
  public bool NonAppStore;
  [TextArea]
  public string LinkAos, LinkAmos, LinkAxos, LinkIos, LinkTos;

  public string GetLink()
  {
    string link = string.Empty;
    switch (Application.platform)
    {
      case RuntimePlatform.Android:
        // On Android the Amazon flag is checked before the Xiaomi flag, so if both are set the
        // Amazon link wins; if neither is set, the plain Android link is used.
        if (Settings.Amazon) {
          link = LinkAmos;
        } else if (Settings.Xiaomi) {
          link = LinkAxos;
        } else {
          link = LinkAos;
        }
        break;
      case RuntimePlatform.IPhonePlayer:
        link = LinkIos;
        break;
      case RuntimePlatform.TizenPlayer:
        link = LinkTos;
        break;
      // Desktop players and editors reuse the iOS link. Any platform not listed falls to default
      // and gets an empty string.
      case RuntimePlatform.LinuxPlayer:
      case RuntimePlatform.OSXEditor:
      case RuntimePlatform.OSXPlayer:
      case RuntimePlatform.LinuxEditor:
      case RuntimePlatform.WindowsEditor:
      case RuntimePlatform.WindowsPlayer:
        link = LinkIos;
        break;
      default:
        break;
    }

    return link;
  }
}

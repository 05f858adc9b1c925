/// <summary>
/// Animator controllers, by their resource names under Avatars/Controllers/.
/// </summary>
public enum ControllerRsc
{
	Default,
	Robot,
	RobotIntro,
	RobotPrize
}

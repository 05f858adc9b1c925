/// <summary>
/// Avatars, by their resource names under Avatars/.
/// </summary>
public enum AvatarRsc
{
	Robo,
	Bolt,
	Sprocket,
	Gizmo
}

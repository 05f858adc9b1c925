/// <summary>
/// Idle animations of the player.
/// </summary>
public enum IdleType
{
	Normal,
	Uneasy
}

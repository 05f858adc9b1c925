/// <summary>
/// Run animations of the player.
/// </summary>
public enum RunType
{
	Normal,
	Sidestep
}

/// <summary>
/// The game modes.
/// </summary>
public enum GameMode
{
	Endless,
	Challenge,
	Scream,
	Versus
}

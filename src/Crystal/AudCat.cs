namespace Crystal
{
/// <summary>
/// Audio categories: each mixer group of the audio bank, with Music and Sfx the ones a mute setting covers.
/// </summary>
public enum AudCat
{
	Music,
	Sfx,
	Avatar,
	Obstacle,
	UI
}
}

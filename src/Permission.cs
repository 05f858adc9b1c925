/// <summary>
/// Device permissions the game asks for.
/// </summary>
public enum Permission
{
	RECORD_AUDIO
}

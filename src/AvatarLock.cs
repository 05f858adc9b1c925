/// <summary>
/// How an avatar is unlocked.
/// </summary>
public enum AvatarLock
{
	Free,
	Purchase,
	Gift
}

namespace Crystal
{
/// <summary>
/// Languages the strings file holds.
/// </summary>
public enum Language
{
	enUS,
	arSA
}
}

/// <summary>
/// Level themes; a theme name is appended to a resource path.
/// </summary>
public enum ThemeRsc
{
	Default
}

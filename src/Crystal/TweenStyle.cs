namespace Crystal
{
/// <summary>
/// What a tween animates.
/// </summary>
public enum TweenStyle
{
	Alpha,
	Color,
	Pos,
	Rot,
	Scale
}
}

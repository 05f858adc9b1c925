/// <summary>
/// Difficulty levels, easiest first.
/// </summary>
public enum Diff
{
	Easy,
	Medium,
	Hard
}

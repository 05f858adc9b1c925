namespace Crystal
{
/// <summary>
/// Log categories, each switched by its LogWrap flag.
/// </summary>
public enum LogCat
{
	Audio,
	Capture,
	Crystal,
	Editor,
	Game,
	Input,
	PropAnim,
	Tween,
	Web
}
}

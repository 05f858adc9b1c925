/// <summary>
/// Props, by their resource names under Props/.
/// </summary>
public enum PropRsc
{
	Default,
	Tree,
	Ball,
	Trampoline
}

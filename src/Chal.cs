/// <summary>
/// Challenge trigger and card types.
/// </summary>
public enum Chal
{
	Start,
	Complete,
	End
}

/// <summary>
/// Outcome of an offer wall.
/// </summary>
public enum OfferwallResult
{
	Succeeded,
	Failed
}

/// <summary>
/// Outcome of a rewarded video.
/// </summary>
public enum VideoResult
{
	Succeeded,
	Skipped,
	Failed
}

/// <summary>
/// Stages of the bug report menu.
/// </summary>
public enum FeedbackState
{
	Open,
	Submit,
	Close
}

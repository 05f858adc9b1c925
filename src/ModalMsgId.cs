/// <summary>
/// Identifies a modal message so its closing can be matched.
/// </summary>
public enum ModalMsgId
{
	None,
	TuteMove
}

/*
 * Shows a modal message whose title and body are either plain strings (SetText) or localization
 * keys (SetKeys). A LocText is added to a text box only while it shows a key, and is removed when
 * it shows a plain string or an empty value. Both setters then scroll the body back to the top.
 * Deactivate fires a closed event carrying the Id, unless the Id is None, and then destroys the
 * menu.
 */
using Crystal;
using UnityEngine;
using UnityEngine.UI;

public class ModalMsgMenu : BackMenu
{
	public ModalMsgId Id{ get; private set; }

	[SerializeField] private Scrollbar ScbBody;
	[SerializeField] private Text TxtTitle;
	[SerializeField] private Text TxtBody;

	private LocText LocTitle;
	private LocText LocBody;

	public void Deactivate()
	{
		if (Id != ModalMsgId.None) {
			EventManager.FireModalMsgClosed(
				new ModalMsgClosedEventArgs(Id)
			);
		}
		Destroy(gameObject);
	}

	public void SetId(ModalMsgId id)
	{
		Id = id;
	}

	public void SetText(string title, string body)
	{
		RemoveLocTitle();
		TxtTitle.text = title;

		RemoveLocBody();
		TxtBody.text = body;

		ScrollToTop();
	}

	public void SetKeys(string title, string body)
	{
		if (string.IsNullOrEmpty(title)) {
			RemoveLocTitle();
			TxtTitle.text = string.Empty;
		} else {
			AddLocTitle();
			LocTitle.SetKey(title);
		}

		if (string.IsNullOrEmpty(body)) {
			RemoveLocBody();
			TxtBody.text = string.Empty;
		} else {
			AddLocBody();
			LocBody.SetKey(body);
		}

		ScrollToTop();
	}

	private void AddLocTitle()
	{
		// An attached LocText is reused, so repeated SetKeys calls add at most one LocText to the
		// title.
		if (LocTitle == null) {
			LocTitle = TxtTitle.gameObject.AddComponent<LocText>();
			LocTitle.SupportRightToLeft(true);
		}
	}

	private void RemoveLocTitle()
	{
		if (LocTitle != null) {
			Destroy(LocTitle);
		}
	}

	private void AddLocBody()
	{
		// The same reuse rule as the title applies to the body.
		if (LocBody == null) {
			LocBody = TxtBody.gameObject.AddComponent<LocText>();
			LocBody.SupportRightToLeft(true);
		}
	}

	private void RemoveLocBody()
	{
		if (LocBody != null) {
			Destroy(LocBody);
		}
	}

	private void ScrollToTop()
	{
		StartCoroutine(
			Util.ScrollAfter(2, ScbBody)
		);
	}
}

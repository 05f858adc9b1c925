/*
 * Shows the active quest's text with its status filled in, and destroys itself when the play event
 * fires.
 */
using Crystal;
using UnityEngine;

public class QuestMenu : MonoBehaviour
{
	[SerializeField] private LocText TxtQuest;

	private void OnEnable()
	{
		EventManager.OnPlay += Deactivate;
	}

	private void OnDisable()
	{
		EventManager.OnPlay -= Deactivate;
	}

	private void Start()
	{
		if (QuestTracker.IsActive()) {
			TxtQuest.SetKey(QuestTracker.TextKey);
			TxtQuest.SetVars(QuestTracker.Status);
		}
	}
		
	public void Deactivate()
	{
		Destroy(gameObject);
	}
}

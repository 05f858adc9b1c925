/*
 * Toggle for gameplay recording. It is inverted, so on means recording is off, and it is disabled
 * where recording is not supported.
 */
using Crystal;
using UnityEngine;
using UnityEngine.UI;

public class RecordMenu : BackMenu
{
	[SerializeField] private Toggle TglRecord;
	[SerializeField] private LocText TxtRecording;

	private void Start()
	{
		if (!EveryplayManager.IsRecSupported()) {
			TglRecord.interactable = false;
		}
		if (EveryplayManager.Record) {
			TglRecord.isOn = false;
		}
		RefreshRecordingText();
	}

	public void ClkRecord()
	{
		EveryplayManager.Record = !TglRecord.isOn;
		RefreshRecordingText();
	}

	private void RefreshRecordingText()
	{
		TxtRecording.SetKey(
			EveryplayManager.Record ? "RecordOn" : "RecordOff"
		);
	}
}

/*
 * Debug menu that turns an on-screen pressure readout on and off, and sets
 * PlayerControl.RunPressure from a slider. The readout object is static and parented to the main
 * canvas, so it outlives this menu. Start syncs the toggle and slider with that existing state.
 */
using Crystal;
using UnityEngine;
using UnityEngine.UI;

public class Debug3dTouchMenu : BackMenu
{
	[SerializeField]
	private Toggle TglReadout;
	[SerializeField]
	private Text TxtThreshold;
	[SerializeField]
	private Slider SldThreshold;

	[SerializeField]
	private Debug3dTouch Pfb3dTouch;
	/// <summary>
	/// Static, so a reopened menu can find the readout that an earlier menu instance created.
	/// </summary>
	static private GameObject Txt3dTouch;

	private Transform TfmMainCanvas;

	private void Start()
	{
		TfmMainCanvas = transform.parent;

		// The toggle reflects whether a readout already exists, rather than a stored setting.
		TglReadout.isOn = Txt3dTouch != null;

		if (Txt3dTouch != null)
			Txt3dTouch.transform.SetAsLastSibling();

		SldThreshold.maxValue = XInput.GetPressureMaxPossible();
		SldThreshold.value = PlayerControl.RunPressure;

		SetThresholdText();
	}

	public void ClkReadout()
	{
		if (TglReadout.isOn)
		{
			// Removes any earlier readout first, so turning the toggle on never leaves two of
			// them.
			Destroy(Txt3dTouch);
			Txt3dTouch = Instantiate(Pfb3dTouch.gameObject);
			Txt3dTouch.transform.SetParent(TfmMainCanvas, false);
		}
		else
		{
			Destroy(Txt3dTouch);
		}
	}

	public void ClkSlider()
	{
		PlayerControl.RunPressure = SldThreshold.value;
		SetThresholdText();
	}

	private void SetThresholdText()
	{
		TxtThreshold.text = PlayerControl.RunPressure.ToString();
	}
}

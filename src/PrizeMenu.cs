/*
 * Prize screen where tapping the prize hides both prize buttons and runs the prize machine. The
 * machine's callback reveals Done and reports an achievement. Done fires a prize event and
 * destroys the menu.
 */
using UnityEngine;
using UnityEngine.UI;

public class PrizeMenu : MonoBehaviour
{
	[SerializeField] private Button BtnPrize;
	[SerializeField] private Button BtnPrizeBg;
	[SerializeField] private Button BtnDone;
	private PrizeMachine Machine;

	private void Awake()
	{
		Machine = GameObject.FindWithTag("PrizeMachine").GetComponent<PrizeMachine>();
	}

	private void Deactivate()
	{
		Destroy(gameObject);
	}

	public void ClkPrize()
	{
		// Hiding both buttons keeps the machine from being started a second time.
		BtnPrize.gameObject.SetActive(false);
		BtnPrizeBg.gameObject.SetActive(false);
		Machine.Play(OnPrizeRewarded);
	}

	public void ClkDone()
	{
		EventManager.FirePrize(new PrizeEventArgs(false));
		Deactivate();
	}

	private void OnPrizeRewarded()
	{
		BtnDone.gameObject.SetActive(true);
		SocialManager.ReportAchievement("ACHIEVEMENT_ID_PLACEHOLDER", 100.0d, false);
	}
}

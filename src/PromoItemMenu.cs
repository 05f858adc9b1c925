/*
 * One row of the promo list, showing the promo's icon, its action text, and either its coin reward
 * or a link icon. The row opens the promo's link when activated. An unrewarded promo pays out only
 * if the app pauses within half a second of opening the link, which is taken as a sign that
 * another app launched.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class PromoItemMenu : MonoBehaviour
{
	[SerializeField] private Image ImgIcon;
	[SerializeField] private Crystal.LocText LocAction;
	[SerializeField] private Button BtnAction;
	[SerializeField] private Image ImgLink;
	[SerializeField] private GameObject PnlReward;
	[SerializeField] private Text TxtReward;

	private PromoDef Def;
	private bool LaunchedApp;
	private bool IsOpening;

	private void OnApplicationPause(bool pause)
	{
		// Only a pause while DelayedReward is waiting counts as a launch.
		if (IsOpening) LaunchedApp = true;
	}

	public void Set(PromoDef def)
	{
		Def = def;
		Refresh();
	}

	private void Refresh()
	{
		ImgIcon.sprite = Def.Icon;
		LocAction.SetKey(Def.LocKey);
		var reward = Def.GetReward();
		PnlReward.SetActive(reward > 0);
		ImgLink.gameObject.SetActive(reward <= 0);
		if (reward > 0) TxtReward.text = reward.ToString();
		if (Def.ComingSoon) BtnAction.interactable = false;
	}

	public void Activate()
	{
		if (!Def.IsRewarded()) {
			// Disabling the button blocks a second claim while the wait runs.
			BtnAction.interactable = false;
			StartCoroutine(DelayedReward(0.5f));
		}
		Application.OpenURL(Def.GetLink());
	}

	private IEnumerator DelayedReward(float waitTime)
	{
		IsOpening = true;
		yield return new WaitForSeconds(waitTime);
		if (LaunchedApp) {
			EventManager.FireCoinShower(new CoinShowerEventArgs(
					Def.GetReward(), 0, true
			));
			Def.SetRewarded();
		}
		IsOpening = false;
	}
}

/*
 * Lists promos: Populate creates one PromoItemMenu per item under the panel and matches each item
 * to its entry in Promo.Defs. It then scrolls the list.
 */
using Crystal;
using UnityEngine;
using UnityEngine.UI;

public class PromoMenu : BackMenu
{
	[SerializeField] private Scrollbar ScbItems;
	[SerializeField] private Transform PnlItems;
	[SerializeField] private PromoItemMenu PfbPromoItemMenu;

	public void Deactivate()
	{
		Destroy(gameObject);
	}

	public void Populate(PromoItem[] items)
	{
		for (int i = 0; i < items.Length; i++) {
			var itemGo = Instantiate(PfbPromoItemMenu.gameObject, PnlItems, false);
			var item = itemGo.GetComponent<PromoItemMenu>();
			item.Set(GetPromoDef(items[i]));
		}
		StartCoroutine(
			Util.ScrollAfter(2, ScbItems)
		);
	}

	private PromoDef GetPromoDef(PromoItem item)
	{
		for (int i = 0; i < Promo.Defs.Length; i++) {
			if (Promo.Defs[i].Id == item)
				return Promo.Defs[i];
		}
		// An item with no matching definition is logged and falls back to the first definition, so
		// its row still appears.
		LogWrap.LogError("Unhandled promo item in promo menu: " + item);
		return Promo.Defs[0];
	}
}

using Billing;
using UnityEngine;

/// <summary>
/// The in-app purchases through the store's billing service.
/// </summary>
public class Shop : MonoBehaviour
{
	/// <summary>
	/// Asks the store for the products already paid for: each one restored fires the purchased event,
	/// and a message tells whether anything was restored.
	/// </summary>
	public void RestorePurchases()
	{
		Store.RestoreTransactions(products =>
		{
			foreach(string product in products)
			{
				EventManager.FirePurchased(new PurchasedEventArgs(product));
			}
			EventManager.FireModalMsg(new ModalMsgEventArgs(true, "RestoreTitle", products.Length == 0 ? "RestoreNone" : "RestoreDone"));
		});
	}
}

/*
 * Menu camera that is hidden on OnPlay and shown again on OnRestart. Its bloom is off while the
 * shop is open.
 */
using UnityEngine;

public class MainMenuCamera : GenericCamera
{
	protected override void Awake()
	{
		base.Awake();

		// Sets bloom from the detail setting at startup, since the menu camera is in use before
		// any Activate call.
		BloomOn();
	}

	protected override void OnEnable()
	{
		base.OnEnable();

		EventManager.OnPlay +=		Deactivate;

		EventManager.OnShop +=		OnShop;
		EventManager.OnShopClose += BloomOn;

		EventManager.OnRestart +=	Activate;
	}

	protected override void OnDisable()
	{
		base.OnDisable();

		EventManager.OnPlay -=		Deactivate;
		
		EventManager.OnShop -=		OnShop;
		EventManager.OnShopClose -= BloomOn;

		EventManager.OnRestart -=	Activate;
	}

	private void OnShop(ShopEventArgs e)
	{
		BloomOff();
	}
}

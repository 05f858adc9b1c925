/*
 * Shows this camera while a foe is spawned, and hides it when the foe goes away or on knockout.
 */
using UnityEngine;

public class FoeCamera : GenericCamera
{
	protected override void OnEnable()
	{
		base.OnEnable();

		EventManager.OnFoe +=		OnFoe;
		EventManager.OnKnockout +=	Deactivate;
	}

	protected override void OnDisable()
	{
		base.OnDisable();

		EventManager.OnFoe -=		OnFoe;
		EventManager.OnKnockout -=	Deactivate;
	}

	private void OnFoe(FoeEventArgs e)
	{
		if (e.Spawned)
			Activate();
		else
			Deactivate();
	}
}

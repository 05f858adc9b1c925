/*
 * Spawn point for pickups. SetRsc turns a pickup ID into the resource string, and on load it runs
 * before base.Awake starts spawning.
 */
#region Using Statements
using UnityEngine;
#endregion

public class SpawnPickup : SpawnPoint
{
	#region Fields
	[SerializeField] private PickupRsc Rsc;
	#endregion

	#region Runtime
	protected override void Awake()
	{
		if (ActivateOnLoad)
		{
			SetRsc(Rsc);
		}

		base.Awake();
	}

	public void SetRsc(PickupRsc rsc)
	{
		Rsc = rsc;

		// Convert type to resource string
		if (ResourceNames.IsValid(Rsc, gameObject))
		{
			RscString = ResourceNames.Get(Rsc);
		}
	}
	#endregion
}

/*
 * Spawn point for obstacles. It sets the inherited resource string from an obstacle ID and
 * repositions pooled obstacles through their Obstacle component. On teleport it disables active
 * pooled obstacles when respawning is on, then clears the knocked-out flag so respawning resumes.
 */
using Crystal;
using System.Collections.Generic;
using UnityEngine;

public class SpawnObstacle : SpawnPoint
{
	[SerializeField] private ObstacleRsc Rsc;

	protected override void Awake()
	{
		// SetRsc must run before base.Awake, because activation on load spawns from RscString.
		if (ActivateOnLoad)
		{
			SetRsc(Rsc);
		}

		base.Awake();
	}

	protected override void OnEnable()
	{
		base.OnEnable();
		EventManager.OnTeleport += OnTeleport;
	}

	protected override void OnDisable()
	{
		base.OnDisable();
		EventManager.OnTeleport -= OnTeleport;
	}

	public void SetRsc(ObstacleRsc rsc)
	{
		Rsc = rsc;

		// Convert type to resource string
		if (ResourceNames.IsValid(Rsc, gameObject))
		{
			RscString = ResourceNames.Get(Rsc);
		}
	}

	private void OnTeleport()
	{
		// Disable all active obstacles under spawner
		if (RespawnTime > 0)
		{
			List<GameObject> list = ObjPool.GetAll();

			for (int i = 0; i < list.Count; i++)
			{
				GameObject obj = list[i];
				// Pool entries may already be destroyed or inactive, and those are skipped.
				if (obj != null && obj.activeSelf)
				{
					obj.GetComponent<Obstacle>().Disable();
				}
			}
		}

		PlrKnockedOut = false;
	}

	protected override void Reset(GameObject obj, Vector3 pos, Quaternion rot)
	{
		obj.GetComponent<Obstacle>().Reset(pos, rot);
	}
}

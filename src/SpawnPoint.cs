using Crystal;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SpawnPoint : MonoBehaviour
{
	//-------------------------------------------------------------------------
	// Fields
	//-------------------------------------------------------------------------

	protected string RscString;
	/// <summary>
	/// When off, nothing spawns until Activate is called from outside.
	/// </summary>
	[SerializeField] protected bool ActivateOnLoad;

	[SerializeField] private SpawnAmt NumMethod;
	[SerializeField] private Bool3 EvenSpacing;
	[SerializeField] private Vector3 VaryPos;
	[SerializeField] private float RespawnMin;
	[SerializeField] private float RespawnMax;
	[SerializeField] private int PoolSize;
	[SerializeField] private int NumMin = 1;
	[SerializeField] private int NumMax = 1;

	/// <summary>
	/// Rolled once per Activate. A value of 0 or less means the objects spawn once and never
	/// respawn.
	/// </summary>
	protected float RespawnTime;
	/// <summary>
	/// Set on knockout and cleared only by SpawnObstacle on teleport. While it is set, respawn
	/// cycles are skipped.
	/// </summary>
	protected bool PlrKnockedOut;


	//-------------------------------------------------------------------------
	// Properties
	//-------------------------------------------------------------------------

	public Pool ObjPool { get; private set; }
	public bool IsComplete { get; private set; }


	//-------------------------------------------------------------------------
	// Runtime: Setup
	//-------------------------------------------------------------------------

	protected virtual void Awake()
	{
		if (ActivateOnLoad)
		{
			Activate();
		}
	}

	/// <summary>
	/// On Enable().
	/// </summary>
	protected virtual void OnEnable()
	{
		EventManager.OnKnockout += Deactivate;
	}

	/// <summary>
	/// On Disable().
	/// </summary>
	protected virtual void OnDisable()
	{
		EventManager.OnKnockout -= Deactivate;
	}


	//-------------------------------------------------------------------------
	// Runtime: Update
	//-------------------------------------------------------------------------

	public void Activate(int numMin, int numMax, Bool3 evenSpacing, Vector3 varyPos)
	{
		NumMin = numMin;
		NumMax = numMax;
		EvenSpacing = evenSpacing;
		VaryPos = varyPos;

		// The overrides must be assigned before Activate, because Activate reads them.
		Activate();
	}

	/// <summary>
	/// Create spawner and start spawning.
	/// </summary>
	public void Activate()
	{
		// Check for collider to determine whether to spawn in area or single position
		BoxCollider box = GetComponent<BoxCollider>();

		// Determine respawn time
		RespawnTime = Difficulty.RandLow(RespawnMin, RespawnMax);

		// Spawn single obstacle
		if (box == null)
		{
			Vector3[] pos = new Vector3[] { transform.position };
			VaryPositions(pos, VaryPos);
			StartCoroutine(RunSpawning(pos, transform.rotation));
		}
		// Spawn obstacles inside bounds
		else
		{
			// Generate spawn positions
			Bounds bound = box.bounds;
			Vector3[] pos = RandomPos(bound, NumMethod == SpawnAmt.Random_Low ? Difficulty.RandHigh(NumMin, NumMax + 1) : Difficulty.RandLow(NumMin, NumMax + 1));
			VaryPositions(pos, VaryPos);
			StartCoroutine(RunSpawning(pos, transform.rotation));

			// Disable collider now that the spawn positions are known
			box.enabled = false;
		}
	}

	/// <summary>
	/// Stop respawning while the player is knocked out.
	/// </summary>
	private void Deactivate()
	{
		PlrKnockedOut = true;
	}

	private void OnDestroy()
	{
		if (ObjPool != null)
		{
			ObjPool.DestroyAll();
		}
	}

	/// <summary>
	/// Handles spawning of objects.
	/// </summary>
	private IEnumerator RunSpawning(Vector3[] positions, Quaternion rot)
	{
		// Validate resource
		if (string.IsNullOrEmpty(RscString))
		{
			LogWrap.LogError("Invalid resource string on " + name);
			yield break;
		}

		// Load prefab
		GameObject pfb = Util.LoadResourceGO(RscString);

		// Fill pool over multiple frames to prevent lag
		int poolSize = Mathf.Max(positions.Length, PoolSize);				// handle pool size less than total spawn amount
		ObjPool = new Pool(pfb, 0, null);

		for (int i = 0; i < poolSize; i++)
		{
			ObjPool.Add();
			// Adding one object per frame spreads instantiation cost over the frames.
			yield return null;
		}

		// Set position and activate
		SetTfm(positions, rot, ObjPool);
		// IsComplete turns true only after the first placement, not when the pool is created.
		IsComplete = true;

		// While respawn time exists...
		while (RespawnTime > 0)
		{
			// Wait
			yield return new WaitForSeconds(RespawnTime);

			// Activate (reactivate) components that are not active yet
			if (!PlrKnockedOut)
			{
				// Objects go back to the same positions every cycle; the random offsets are
				// applied only once, in Activate.
				SetTfm(positions, rot, ObjPool);
			}
		}
	}

	private void SetTfm(Vector3[] positions, Quaternion rot, Pool pool)
	{
		for (int i = 0; i < positions.Length; i++)
		{
			SetTfm(positions[i], rot, pool);
		}
	}

	private void SetTfm(Vector3 pos, Quaternion rot, Pool pool)
	{
		// Get, activate and set its position and rotation
		GameObject obj = pool.Get();
		Reset(obj, pos, rot);
	}

	protected virtual void Reset(GameObject obj, Vector3 pos, Quaternion rot)
	{
		obj.transform.position = pos;
		obj.transform.rotation = rot;
		obj.SetActive(true);
	}


	//-------------------------------------------------------------------------
	// Runtime: Manipulation Methods
	//-------------------------------------------------------------------------

	private Vector3[] RandomPos(Bounds b, int amt)
	{
		Vector3[] list = new Vector3[amt];

		// A single object goes to a fully random point, because even spacing needs at least two
		// points.
		if (amt == 1)
		{
			list[0] = RandomPos(b);
		}
		else
		{
			// Interpolate object positions
			for (int i = 0; i < list.Length; i++)
			{
				list[i] = new Vector3(
					GetPos(b.min.x, b.max.x, EvenSpacing.X, i, amt),
					GetPos(b.min.y, b.max.y, EvenSpacing.Y, i, amt),
					GetPos(b.min.z, b.max.z, EvenSpacing.Z, i, amt)
				);
			}
		}

		return list;
	}

	private Vector3 RandomPos(Bounds b)
	{
		return new Vector3(
			Random.Range(b.min.x, b.max.x),
			Random.Range(b.min.y, b.max.y),
			Random.Range(b.min.z, b.max.z)
		);
	}

	private float GetPos(float min, float max, bool even, int idx, int total)
	{
		// Even spacing spreads the points from min to max inclusive. For example, min 0, max 10
		// and 3 objects give 0, 5 and 10.
		return (even && total > 1) ? min + (max - min) * idx / (total - 1) : Random.Range(min, max);
	}

	private void VaryPositions(Vector3[] positions, Vector3 variance)
	{
		// Add a random Vector3 offset to each position
		for (int i = 0; i < positions.Length; i++)
		{
			// Each axis gets an offset in [-variance, variance]. A zero variance leaves the
			// position unchanged.
			positions[i] = positions[i] + new Vector3(
				Random.Range(-variance.x, variance.x),
				Random.Range(-variance.y, variance.y),
				Random.Range(-variance.z, variance.z)
			);
		}
	}
}

/*
 * Camera for prize opening, shown and hidden by OnPrize. Once ZoomIn is called it eases toward a
 * target each frame. Deactivating it stops the zoom and returns it to the position it had at
 * Awake.
 */
using UnityEngine;

public class PrizeCamera : GenericCamera
{
	[SerializeField]
	private Transform	ZoomTarget;
	[SerializeField]
	private float		ZoomSpeed =		10;
	private Vector3		StartPos;
	private bool		Zooming;

	protected override void Awake()
	{
		base.Awake();

		StartPos = transform.position;
	}

	protected override void OnEnable()
	{
		base.OnEnable();

		EventManager.OnPrize += OnPrize;
	}

	protected override void OnDisable()
	{
		base.OnDisable();

		EventManager.OnPrize -= OnPrize;
	}

	protected override void Deactivate()
	{
		base.Deactivate();

		ZoomReset();
	}

	private void LateUpdate()
	{
		// Covers a deltaTime × ZoomSpeed share of the remaining distance each frame. At 60 fps and
		// speed 10 that is one sixth, so it keeps easing in without exactly arriving.
		if (Zooming)
			transform.position = Vector3.Lerp(transform.position, ZoomTarget.position, Time.deltaTime * ZoomSpeed);
	}

	private void OnPrize(PrizeEventArgs e)
	{
		if (e.Open)
			Activate();
		else
			Deactivate();
	}

	public void ZoomIn()
	{
		Zooming = true;
	}

	/// <summary>
	/// Restores the Awake position so the next prize starts from the same view.
	/// </summary>
	private void ZoomReset()
	{
		Zooming = false;
		transform.position = StartPos;
	}
}

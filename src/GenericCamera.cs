/*
 * Base for the game's cameras: subclasses tie Activate and Deactivate to EventManager events.
 * Those calls switch the Camera, MobileBloom and AudioListener together. Bloom and the listener
 * are optional components.
 */
using UnityEngine;

public class GenericCamera : MonoBehaviour
{
	protected Camera	Cam;
	protected MobileBloom Bloom;
	protected AudioListener AudioListen;

	protected virtual void Awake()
	{
		Cam =			GetComponent<Camera>();
		Bloom =			GetComponent<MobileBloom>();
		AudioListen =	GetComponent<AudioListener>();
	}

	protected virtual void OnEnable()
	{
		EventManager.OnDetail +=	OnDetail;
	}

	protected virtual void OnDisable()
	{
		EventManager.OnDetail -=	OnDetail;
	}

	protected virtual void Activate()
	{
		Cam.enabled = true;

		BloomOn();

		if (AudioListen != null)
			AudioListen.enabled = true;
	}

	protected virtual void Deactivate()
	{
		Cam.enabled = false;
		
		BloomOff();

		if (AudioListen != null)
			AudioListen.enabled = false;
	}

	/// <summary>
	/// Bloom follows the high-detail setting rather than simply being switched on.
	/// </summary>
	protected void BloomOn()
	{
		if (Bloom != null)
			Bloom.enabled = Settings.GetHighDetail();
	}

	protected void BloomOff()
	{
		if (Bloom != null)
			Bloom.enabled = false;
	}

	/// <summary>
	/// Only the camera currently in use applies a detail change, so inactive cameras keep bloom
	/// off.
	/// </summary>
	private void OnDetail(DetailEventArgs e)
	{
		if (Cam.enabled && Bloom != null)
			Bloom.enabled = e.High;
	}
}

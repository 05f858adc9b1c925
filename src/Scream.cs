/*
 * Turns microphone input into a volume level for the Scream game mode. OnPlay in that mode starts
 * Record, which begins looping capture into the AudioSource's clip and plays it once samples
 * arrive. While recording, Update samples the audio output into the static Volume, scaled by
 * Sensitivity. Static queries compare Volume against two thresholds. Stop runs on game over, on
 * pause or on startup timeout; it ends capture, frees the clip and zeroes Volume. IsRecording
 * guards both Record and Stop so neither runs twice.
 */
using Crystal;
using System.Collections;
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class Scream : MonoBehaviour
{
	public static bool IsRecording { get; private set; }

	private AudioSource AudSrc;

	/// <summary>
	/// A null device name makes Unity's Microphone calls use the default microphone.
	/// </summary>
	private const string DefaultMic = null;
	private static float Volume;				// average volume

	private const float BaseSensitivity = 1.0f;
	private const float ThresholdSlow = 0.01f;
	private const float ThresholdNormal = 0.05f;
	/// <summary>
	/// Sensitivity is static, so a value set through SetSensitivity applies to every instance and
	/// survives a restart of recording.
	/// </summary>
	private static float Sensitivity = BaseSensitivity;
	private float Counter;
	private const float CycleTime = 1.0f / 60.0f;


	//-------------------------------------------------------------------------
	// Setup Methods
	//-------------------------------------------------------------------------

	private void Awake()
	{
		Init();
	}

	private void OnEnable()
	{
		EventManager.OnPlay += Activate;
		EventManager.OnGameOver += Deactivate;
	}

	private void OnDisable()
	{
		EventManager.OnPlay -= Activate;
		EventManager.OnGameOver -= Deactivate;
	}

	private void Activate()
	{
		if (Settings.Mode == GameMode.Scream)
		{
			StartCoroutine(Record());
		}
	}

	private void Deactivate()
	{
		if (Settings.Mode == GameMode.Scream)
		{
			Stop();
		}
	}


	//-------------------------------------------------------------------------
	// Update Methods
	//-------------------------------------------------------------------------

	private void Update()
	{
		if (IsRecording)
		{
			// Since audio volume does not update every frame, counter is used
			// to only update when a new value is available
			if (Counter > CycleTime)
			{
				// Volume is refreshed only after more than one sixtieth of a second has
				// accumulated in Counter.
				Volume = GetAvgVol() * Sensitivity;
				Counter = 0;
			}
			else
			{
				Counter += Time.deltaTime;
			}
		}
	}

	private void OnApplicationPause(bool pause)
	{
		// Pause handling applies only during gameplay in Scream mode, so a pause in the menus does
		// not start the microphone.
		if (Settings.Mode == GameMode.Scream && MainCanvas.IsGameplay)
		{
			if (pause)
			{
				Stop();
			}
			else
			{
				StartCoroutine(Record());
			}
		}
	}



	//-------------------------------------------------------------------------
	// Microphone Methods
	//-------------------------------------------------------------------------

	private void Init()
	{
		Scan();

		AudSrc = GetComponent<AudioSource>();
		AudSrc.loop = true;
	}

	private static void Scan()
	{
		LogWrap log = new LogWrap(LogCat.Game);
		log.Append("Detected microphones: ");

		for (int i = 0; i < Microphone.devices.Length; i++)
		{
			if (i > 0)
			{
				log.Append(", ");
			}

			log.Append(Microphone.devices[i]);
		}

		log.Output();
	}

	public static bool IsSupported()
	{
		return Microphone.devices.Length > 0;
	}

	private IEnumerator Record()
	{
		if (IsSupported() && !IsRecording)
		{
			IsRecording = true;
			// Capture uses a looping 10-second buffer at 44100 Hz.
			AudSrc.clip = Microphone.Start(DefaultMic, true, 10, 44100);

			// Provide buffer to let microphone initialize.  On some platforms it can take extra time
			// Wait for microphone to start recording or until timeout occurs
			const float timeout = 3.0f;
			float elapsed = 0.0f;

			// GetPosition stays at 0 until samples arrive; the loop waits up to 3 seconds, which
			// is about 180 frames at 60 fps.
			while (Microphone.GetPosition(DefaultMic) <= 0 && elapsed < timeout)
			{
				yield return null;
				elapsed += Time.deltaTime;
			}

			if (elapsed < timeout)
			{
				AudSrc.Play();
			}
			else
			{
				// On timeout, Stop clears IsRecording so a later Record call can try again.
				Stop();
			}
		}
	}

	private void Stop()
	{
		if (IsSupported() && IsRecording)
		{
			Microphone.End(DefaultMic);
			AudSrc.Stop();

			// Microphone.Start creates a new clip on each start, so the old clip is destroyed
			// here.
			Destroy(AudSrc.clip);
			AudSrc.clip = null;

			Volume = 0;
			IsRecording = false;
		}
	}

	private float GetAvgVol()
	{
		int sampleCount = 256;
		float[] buffer = new float[sampleCount];
		float avg = 0;

		AudSrc.GetOutputData(buffer, 0);

		foreach (float curVal in buffer)
		{
			avg += Mathf.Abs(curVal);
		}

		// Volume is the mean absolute amplitude of the last 256 output samples; for example,
		// samples all at ±0.1 give 0.1, which IsNormal accepts.
		return avg / sampleCount;
	}

	public static bool IsAboveThreshold()
	{
		return Volume >= ThresholdSlow;
	}

	public static bool IsSlow()
	{
		// The slow band is [0.01, 0.05); for example, 0.03 is slow and 0.05 is normal.
		return Volume >= ThresholdSlow && Volume < ThresholdNormal;
	}

	public static bool IsNormal()
	{
		return Volume >= ThresholdNormal;
	}

	public static void SetSensitivity(float mult)
	{
		// For example, a multiplier of 2 turns a raw reading of 0.025 into 0.05, which reaches the
		// normal threshold.
		Sensitivity = BaseSensitivity * mult;
	}

	public static string GetInfo()
	{
		return string.Format("IsRec={0}\nSensitivity={1}\nVolume={2}\nThrSlow={3} ThrNorm={4}\nPos={5}", IsRecording, Sensitivity, Volume, ThresholdSlow, ThresholdNormal, Microphone.GetPosition(DefaultMic));
	}
}

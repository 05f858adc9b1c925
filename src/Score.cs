/*
 * Shows the player's distance along x as the live score in Endless, Scream and Versus, and on
 * knockout compares it with a stored best for that mode. Start begins tracking and starts a
 * coroutine that places one 3D marker near the old best. Update writes the score while Track is
 * set. Knockout clears Track, saves and reports a new best, shows the best and picks a tween.
 * Revive restarts tracking.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Crystal;

public class Score : MonoBehaviour
{
	private Transform PlayerTfm;
	private Text TxtScore;

	[SerializeField]
	private Text TxtHighScore;
	[SerializeField]
	private LocText LocHighScore;

	private List<Score3d> ScoreMarkers = new List<Score3d>();
	private bool Track;

	[SerializeField]
	private Score3d PfbScore3d;
	[SerializeField]
	private TweenCollection TopLeftTween;

	/// <summary>
	/// A negative x and a missing player both count as 0, so the score never goes below zero.
	/// </summary>
	private float ScoreReal { get { return PlayerTfm == null ? 0f : Mathf.Max(0f, PlayerTfm.position.x); } }
	/// <summary>
	/// The cast truncates toward zero, so an x of 12.9 scores 12.
	/// </summary>
	private int ScoreRounded { get { return (int)ScoreReal; } }

	public static bool ModeValid { get { return Settings.Mode == GameMode.Endless || Settings.Mode == GameMode.Scream || Settings.Mode == GameMode.Versus; } }

	private void Awake()
	{
		PlayerTfm = GameObject.FindWithTag("Player").transform;
		TxtScore = GetComponent<Text>();
		TxtScore.text = "0";
	}

	private void OnEnable()
	{
		EventManager.OnKnockout += Deactivate;
		EventManager.OnRevive += OnRevive;
	}

	private void OnDisable()
	{
		EventManager.OnKnockout -= Deactivate;
		EventManager.OnRevive -= OnRevive;
	}

	private void OnDestroy()
	{
		Clear3d();
	}

	private void Activate()
	{
		TxtHighScore.gameObject.SetActive(false);
		Track = true;
	}

	private void Deactivate()
	{
		Track = false;

		if(ModeValid)
		{
			// Anti-cheat, isn't bulletproof enough to stop memory editing
			if(Application.isEditor && !IsValidScore())
			{
				LogWrap.LogErrorFormat("Invalid score: Score {0}, Time {1}", ScoreRounded, Stats.LastTime);
			}

			// Only a strict improvement counts. Equalling the stored best saves nothing and runs
			// the out tweens.
			bool success = IsValidScore() && ScoreRounded > GetHighScore();

			if(success)
			{
				SaveHighScore(ScoreRounded);

				if(Settings.Mode == GameMode.Endless)
				{
					SocialManager.ReportLeaderboard("YOUR_NORMAL_LEADERBOARD_ID", ScoreRounded);
				}
				else if(Settings.Mode == GameMode.Scream)
				{
					SocialManager.ReportLeaderboard("YOUR_SCREAM_LEADERBOARD_ID", ScoreRounded);
				}
				else if(Settings.Mode == GameMode.Versus)
				{
					SocialManager.ReportLeaderboard("YOUR_VERSUS_LEADERBOARD_ID", ScoreRounded);
				}
			}
			
			TxtHighScore.gameObject.SetActive(true);
			// This is read after the save, so a new best is what gets shown.
			LocHighScore.SetVars(GetHighScore());

			if(success)
			{
				TopLeftTween.RunTweenLoops();
			}
			else
			{
				TopLeftTween.RunTweenOuts();
			}
		}

		EventManager.FireScore(new ScoreEventArgs(ScoreRounded, ScoreReal));
	}

	private void Start()
	{
		if(ModeValid)
		{
			StartCoroutine(TrackPlayer());
			Activate();
		}
		else
		{
			// Buffer space
			TxtHighScore.GetComponent<LayoutElement>().minHeight = 0;
			// Outside the tracked modes, both texts collapse to zero minimum height and take no
			// layout space.
			GetComponent<LayoutElement>().minHeight = 0;
		}
	}

	private void Update()
	{
		if(Track)
		{
			TxtScore.text = ScoreRounded.ToString();
		}
	}

	private void OnRevive()
	{
		if(ModeValid)
		{
			// The loops started by a new best are stopped before the panel is brought back in.
			TopLeftTween.StopTweenLoops();
			TopLeftTween.RunTweenIns();
			Activate();
		}
	}

	private bool IsValidScore()
	{
		// At most four units of distance are allowed per unit of Stats.LastTime. With a time of
		// 30, any score above 120 fails.
		return ScoreReal <= Stats.LastTime * 4;
	}
	
	/// <summary>
	/// Uses the current mode to retrieve a high score
	/// </summary>
	public static int GetHighScore()
	{
		return GetHighScore(Settings.Mode);
	}

	/// <summary>
	/// Each mode reads its own PlayerPrefs key, decrypted with Crypto, and a missing key gives 0.
	/// Endless shares its key with every other mode, and these keys must match the ones in
	/// SaveHighScore.
	/// </summary>
	public static int GetHighScore(GameMode m)
	{
		if(m == GameMode.Scream)
		{
			return PlayerPrefs.HasKey("ffc31010") ? Crypto.DecryptInt32(PlayerPrefs.GetString("ffc31010")) : 0;
		}
		else if(m == GameMode.Versus)
		{
			return PlayerPrefs.HasKey("ffc31020") ? Crypto.DecryptInt32(PlayerPrefs.GetString("ffc31020")) : 0;
		}
		else
		{
			return PlayerPrefs.HasKey("ffc31000") ? Crypto.DecryptInt32(PlayerPrefs.GetString("ffc31000")) : 0;
		}
	}

	private void SaveHighScore(int score)
	{
		if(Settings.Mode == GameMode.Scream)
		{
			PlayerPrefs.SetString("ffc31010", Crypto.EncryptInt32(score));
		}
		else if(Settings.Mode == GameMode.Versus)
		{
			PlayerPrefs.SetString("ffc31020", Crypto.EncryptInt32(score));
		}
		else
		{
			PlayerPrefs.SetString("ffc31000", Crypto.EncryptInt32(score));
		}
	}

	private IEnumerator TrackPlayer()
	{
		bool marked = false;
		int plrHighScore = GetHighScore();

		float offset = 24f; // Distance before snagging high score

		while(!marked)
		{
			// With a best of 100 and an offset of 24, the marker appears once the score passes 76,
			// that is at 77. Bests of 9 or less never get a marker, and the loop keeps polling
			// every frame.
			if(plrHighScore > 9 && ScoreRounded > (plrHighScore - offset))
			{
				Draw3d(plrHighScore);
				marked = true;
			}

			yield return null;
		}
	}

	private void Draw3d(int score)
	{
		Score3d s = Instantiate(PfbScore3d);
		s.Set(score);
		ScoreMarkers.Add(s);
	}

	private void Draw3d(string friend, int score)
	{
		Score3d s = Instantiate(PfbScore3d);
		s.Set(friend, score);
		ScoreMarkers.Add(s);
	}

	private void Clear3d()
	{
		for(int i = 0; i < ScoreMarkers.Count; i ++)
		{
			// Markers destroyed elsewhere compare equal to null in Unity and are skipped.
			if(ScoreMarkers[i] != null)
			{
				Destroy(ScoreMarkers[i].gameObject);
			}
		}

		ScoreMarkers.Clear();
	}
}

using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using Crystal;

/// <summary>
/// Sign-in, achievements and leaderboards through the engine's Social API (Game Center on iOS,
/// Google Play Games on Android).
/// </summary>
public static class SocialManager
{
	/// <summary>
	/// The leaderboard the compete panel lists.
	/// </summary>
	private const string BoardCompete = "YOUR_NORMAL_LEADERBOARD_ID";

	/// <summary>
	/// Android and iOS have a social service; the editor has the engine's local one.
	/// </summary>
	public static bool IsSupported
	{
		get
		{
			return Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer || Application.isEditor;
		}
	}

	public static bool IsAuth { get { return Social.localUser.authenticated; } }

	public static void Authenticate()
	{
		Authenticate(null);
	}

	/// <summary>
	/// Signs in, then runs the follow-up action on success.
	/// </summary>
	private static void Authenticate(Action then)
	{
		Social.localUser.Authenticate(success =>
		{
			if(success)
			{
				EventManager.FireSignIn();
				if(then != null)
				{
					then();
				}
			}
			else
			{
				LogWrap.LogWarning(LogCat.Web, "Sign-in failed");
			}
		});
	}

	public static void Signout()
	{
		Social.SignOut();
		EventManager.FireSignOut();
	}

	/// <summary>
	/// The signed-in player's name, else the localised word for a player.
	/// </summary>
	public static string GetUsername()
	{
		return IsAuth ? Social.localUser.userName : Loc.Get("Player");
	}

	/// <summary>
	/// Reported only once signed in. Incremental progress adds to what the service holds.
	/// </summary>
	public static void ReportAchievement(string id, double progress, bool incremental)
	{
		if(!IsAuth)
		{
			return;
		}
		if(incremental)
		{
			Social.LoadAchievements(all =>
			{
				IAchievement had = all.FirstOrDefault(a => a.id == id);
				Social.ReportProgress(id, (had == null ? 0.0 : had.percentCompleted) + progress, null);
			});
		}
		else
		{
			Social.ReportProgress(id, progress, null);
		}
	}

	/// <summary>
	/// Reported only once signed in.
	/// </summary>
	public static void ReportLeaderboard(string id, long score)
	{
		if(IsAuth)
		{
			Social.ReportScore(score, id, null);
		}
	}

	/// <summary>
	/// A player not signed in is asked to sign in first.
	/// </summary>
	public static void ShowAchievementsUI()
	{
		if(IsAuth)
		{
			Social.ShowAchievementsUI();
		}
		else
		{
			Authenticate(Social.ShowAchievementsUI);
		}
	}

	public static void ShowLeaderboardUI()
	{
		if(IsAuth)
		{
			Social.ShowLeaderboardUI();
		}
		else
		{
			Authenticate(Social.ShowLeaderboardUI);
		}
	}

	/// <summary>
	/// The leaderboard as one text, a line per player: rank, name, score. Nothing comes back for an
	/// empty leaderboard, or once the caller is gone.
	/// </summary>
	public static void LoadCompetitors(GameObject caller, Action<string> callback)
	{
		Social.LoadScores(BoardCompete, scores =>
		{
			if(scores.Length == 0)
			{
				return;
			}
			Social.LoadUsers(scores.Select(s => s.userID).ToArray(), users =>
			{
				if(caller != null)
				{
					callback(string.Join("\n", scores.Select(s => string.Format("{0}. {1} {2}", s.rank, users.First(u => u.id == s.userID).userName, s.formattedValue))));
				}
			});
		});
	}
}

// Stand-in for Unity's Social API (UnityEngine.Social, UnityEngine.SocialPlatforms) and the sign-in,
// achievements and leaderboards service behind it (Game Center, Google Play Games): one local player
// the host names, a sign-in that succeeds or fails as the host says, achievements and scores kept in
// memory and printed, its UIs printed. StandIn.SocialService is the host's handle on it.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SocialPlatforms;
using Svc = StandIn.SocialService;

namespace UnityEngine.SocialPlatforms
{
    public interface IUserProfile
    {
        string userName { get; }
        string id { get; }
    }

    public interface ILocalUser : IUserProfile
    {
        bool authenticated { get; }
        void Authenticate(Action<bool> callback);
    }

    public interface IAchievement
    {
        string id { get; }
        double percentCompleted { get; }
        bool completed { get; }
    }

    public interface IScore
    {
        string leaderboardID { get; }
        string userID { get; }
        long value { get; }
        string formattedValue { get; }
        int rank { get; }
    }
}

namespace UnityEngine
{
    public static class Social
    {
        /// <summary>In this service a player is known by name: the id is the name.</summary>
        class Profile : ILocalUser
        {
            public string userName { get; set; }
            public string id { get { return userName; } }
            public bool authenticated { get { return Svc.SignedIn; } }
            public void Authenticate(Action<bool> callback)
            {
                Svc.SignedIn = Svc.SignInSucceeds;
                userName = Svc.SignedIn ? Svc.PlayerName : string.Empty;
                StandIn.Engine.Trace("social", "sign-in of " + Svc.PlayerName + (Svc.SignedIn ? " succeeded" : " failed"));
                if (callback != null) callback(Svc.SignedIn);
            }
        }

        class Achievement : IAchievement
        {
            public string id { get; set; }
            public double percentCompleted { get; set; }
            public bool completed { get { return percentCompleted >= 100.0; } }
        }

        class Score : IScore
        {
            public string leaderboardID { get; set; }
            public string userID { get; set; }
            public long value { get; set; }
            public string formattedValue { get { return value.ToString(); } }
            public int rank { get; set; }
        }

        static readonly Profile Local = new Profile();

        public static ILocalUser localUser { get { return Local; } }

        /// <summary>The platform service's sign-out (Google Play Games has one; Unity's Social API has none).</summary>
        public static void SignOut()
        {
            Svc.SignedIn = false;
            Local.userName = string.Empty;
            StandIn.Engine.Trace("social", "signed out");
        }

        /// <summary>The service keeps the highest progress reported; refused when not signed in.</summary>
        public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            if (Svc.SignedIn)
            {
                Svc.Achievements.TryGetValue(achievementID, out double had);
                Svc.Achievements[achievementID] = Math.Max(had, progress);
                StandIn.Engine.Trace("social", "achievement " + achievementID + " " + progress.ToString("0.#") + "%");
            }
            if (callback != null) callback(Svc.SignedIn);
        }

        /// <summary>The service keeps each player's best score per leaderboard; refused when not signed in.</summary>
        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            if (Svc.SignedIn)
            {
                if (!Svc.Boards.TryGetValue(board, out Dictionary<string, long> scores)) Svc.Boards[board] = scores = new Dictionary<string, long>();
                scores.TryGetValue(Local.id, out long best);
                scores[Local.id] = Math.Max(best, score);
                StandIn.Engine.Trace("social", "score " + score + " on " + board);
            }
            if (callback != null) callback(Svc.SignedIn);
        }

        public static void LoadAchievements(Action<IAchievement[]> callback)
        {
            callback(Svc.SignedIn ? Svc.Achievements.Select(a => new Achievement { id = a.Key, percentCompleted = a.Value }).ToArray() : new IAchievement[0]);
        }

        /// <summary>The leaderboard's scores, best first.</summary>
        public static void LoadScores(string leaderboardID, Action<IScore[]> callback)
        {
            callback(!Svc.SignedIn || !Svc.Boards.TryGetValue(leaderboardID, out Dictionary<string, long> scores) ? new IScore[0]
                : scores.OrderByDescending(s => s.Value).Select((s, i) => new Score { leaderboardID = leaderboardID, userID = s.Key, value = s.Value, rank = i + 1 }).ToArray());
        }

        public static void LoadUsers(string[] userIDs, Action<IUserProfile[]> callback)
        {
            callback(userIDs.Select(id => new Profile { userName = id }).ToArray());
        }

        public static void ShowAchievementsUI()
        {
            if (!Svc.SignedIn) return;
            StandIn.Engine.Trace("social", "achievements UI: " + (Svc.Achievements.Count == 0 ? "none"
                : string.Join(", ", Svc.Achievements.Select(a => a.Key + " " + a.Value.ToString("0.#") + "%"))));
        }

        public static void ShowLeaderboardUI()
        {
            if (!Svc.SignedIn) return;
            StandIn.Engine.Trace("social", "leaderboards UI: " + (Svc.Boards.Count == 0 ? "none"
                : string.Join("; ", Svc.Boards.Select(b => b.Key + ": " + string.Join(", ", b.Value.OrderByDescending(s => s.Value).Select(s => s.Key + " " + s.Value))))));
        }
    }
}

namespace StandIn
{
    /// <summary>The host's handle on the sign-in service behind Social.</summary>
    public static class SocialService
    {
        /// <summary>Whether sign-ins succeed.</summary>
        public static bool SignInSucceeds = true;
        /// <summary>The local player's name.</summary>
        public static string PlayerName = "Player";
        internal static bool SignedIn;
        internal static readonly Dictionary<string, double> Achievements = new Dictionary<string, double>();
        internal static readonly Dictionary<string, Dictionary<string, long>> Boards = new Dictionary<string, Dictionary<string, long>>();

        /// <summary>Signed out, nothing reported, sign-ins succeed for "Player".</summary>
        public static void Reset()
        {
            SignInSucceeds = true;
            PlayerName = "Player";
            SignedIn = false;
            Achievements.Clear();
            Boards.Clear();
        }
    }
}

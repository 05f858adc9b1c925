using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    /// <summary>
    /// Scene Services: the online services' parts on one canvas, to try them alone: a game over panel
    /// (tagged GameOver) with its social buttons and the compete panel, the sign-in button, the record
    /// panel, the bug report menu and the shop.
    /// </summary>
    public static class ServicesScene
    {
        public const string Name = "Services";

        public static void Build(Prefabs prefabs)
        {
            // Entered alone, before the game's start-up has loaded the audio bank the buttons use.
            if (AudioBank.Get == null) AudioBank.Init();
            Transform canvas = Example.Build.Ui("ServicesCanvas").transform;
            GameObject over = Example.Build.Ui("GameOver", canvas, "GameOver");
            over.Add<CanvasGroup>();
            GameOverMenu menu = over.Add<GameOverMenu>();
            Button ach = Example.Build.Button(over.transform, "BtnAchievements", menu, "ClkAchievements", label: "Achievements");
            Button lead = Example.Build.Button(over.transform, "BtnLeaderboards", menu, "ClkLeaderboards", label: "Leaderboards");
            Button share = Example.Build.Button(over.transform, "BtnShare", menu, "ClkShare", label: "Share");
            menu.Set("PnlMiddle", Example.Build.Ui("PnlMiddle", over.transform),
                "PfbIncentive", prefabs["Incentive"],
                "BtnAchievements", ach, "BtnLeaderboards", lead,
                "ImgAchievements", ach.GetComponent<Image>(), "ImgLeaderboards", lead.GetComponent<Image>(),
                "SprAchievementsAos", Example.Build.Sprite("AchievementsAos"), "SprLeaderboardsAos", Example.Build.Sprite("LeaderboardsAos"),
                "TfmShare", share.transform);
            ServicePrefabs.MakeCompete(Example.Build.Ui("CompeteMenu", canvas));
            ServicePrefabs.MakeSignInOut(Example.Build.Ui("SignInOut", canvas));
            ServicePrefabs.MakeRecord(Example.Build.Ui("RecordMenu", canvas));
            ServicePrefabs.MakeFeedback(Example.Build.Ui("FeedbackMenu", canvas));
            Example.Build.Go("Shop", tag: "Shop").Add<Shop>();
        }
    }
}

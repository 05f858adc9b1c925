/*
 * Fills one statistics text when the menu wakes, one line per value: lifetime counters, per-mode
 * high scores and challenge progress, each formatted through a localized pattern.
 */
using UnityEngine;
using UnityEngine.UI;
using Crystal;
public class StatsMenu : BackMenu
{
    [SerializeField] Text TxtStats; // reference

    /// <summary>
    /// The base setup runs before the text is filled; the text is built only here, so values don't
    /// refresh while the menu stays alive.
    /// </summary>
    protected override void Awake()
    {
        base.Awake();
        // Each localized string serves as the format pattern for its value, and lines are joined
        // with newlines. The survival time is cast to int, so 125.9 shows as 125. For the high
        // score lines the mode name, " - " and the label form one combined pattern.
        TxtStats.text = string.Format(Loc.Get("QJump"), Stats.TotalJump) + "\n" +
                        string.Format(Loc.Get("QKO"), Stats.TotalKO) + "\n" +
                        string.Format(Loc.Get("RewQ"), Stats.TotalQuest) + "\n" +
                        string.Format(Loc.Get("Rew"), Stats.TotalReward) + "\n" +
                        string.Format(Loc.Get("QRun"), Stats.TotalRun) + "\n" +
                        string.Format(Loc.Get("QSurvive"), (int)Stats.TotalTime) + "\n" +
                        string.Format(Loc.Get("VsWins"), Stats.TotalVsWin) + "\n" +
                        string.Format(Loc.Get("QVictory"), Stats.TotalVictory) + "\n" +
                        string.Format(Loc.Get("ModeEn") + " - " + Loc.Get("HighScore"), Score.GetHighScore(GameMode.Endless)) + "\n" +
                        string.Format(Loc.Get("ModeSc") + " - " + Loc.Get("HighScore"), Score.GetHighScore(GameMode.Scream)) + "\n" +
                        string.Format(Loc.Get("ModeVs") + " - " + Loc.Get("HighScore"), Score.GetHighScore(GameMode.Versus)) + "\n" +
                        string.Format(Loc.Get("ModeCh") + " - " + Loc.Get("ChLevel"), Challenge.GetProgress());
    }
}

// Stand-in for the Stan's Assets Google Play services plugin (sign-in, leaderboards, achievements); no real account, what is shown is reported through EngineHost.
using System.Collections.Generic;
using UnityEngine;

public class GooglePlayerTemplate
{
    public readonly string playerId;
    public readonly string name;

    public GooglePlayerTemplate(string playerId, string name)
    {
        this.playerId = playerId;
        this.name = name;
    }
}

public class GooglePlayManager : SA.Common.Pattern.Singleton<GooglePlayManager>
{
    readonly Dictionary<string, long> m_scores = new Dictionary<string, long>();
    readonly Dictionary<string, int> m_achievementSteps = new Dictionary<string, int>();

    // The signed-in player; null until connected.
    public GooglePlayerTemplate player { get; private set; }

    public bool IsConnected { get { return null != player; } }

    // Signs in at once as a local stand-in player.
    public void Connect()
    {
        if (IsConnected)
            return;

        // Sign-in completes at once with a fixed id and name and no account or network, whereas
        // the plugin connects asynchronously through Google Play services.
        player = new GooglePlayerTemplate("standin-player", "Player");
        EngineHost.Print("signin", "Google Play connected as " + player.name + " (stand-in, no account)");
    }

    // Keeps the best score per leaderboard.
    public void SubmitScore(string leaderboardId, long score)
    {
        if (false == IsConnected)
            return;

        long best;
        if (false == m_scores.TryGetValue(leaderboardId, out best) || best < score)
            m_scores[leaderboardId] = score;
    }

    public void IncrementAchievement(string achievementId, int steps)
    {
        if (false == IsConnected)
            return;

        int current;
        m_achievementSteps.TryGetValue(achievementId, out current);
        m_achievementSteps[achievementId] = current + steps;
    }

    public void ShowLeaderBoardById(string leaderboardId)
    {
        if (false == IsConnected)
            return;

        long score;
        string text = m_scores.TryGetValue(leaderboardId, out score) ? "your score " + score : "no score yet";
        // Only prints a line here, whereas the plugin opens the Google Play leaderboard screen.
        EngineHost.Print("signin", "leaderboard " + leaderboardId + " shown: " + text);
    }

    public void ShowAchievementsUI()
    {
        if (false == IsConnected)
            return;

        List<string> lines = new List<string>();
        foreach (KeyValuePair<string, int> pair in m_achievementSteps)
            lines.Add(pair.Key + " " + pair.Value + " steps");
        EngineHost.Print("signin", "achievements shown: " + (lines.Count == 0 ? "none yet" : string.Join(", ", lines)));
    }
}

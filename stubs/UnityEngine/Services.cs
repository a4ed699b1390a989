// Stand-ins for Unity's scene manager, its ad service and the game service's sign-in, not the real
// ones: scenes come from the builders the host registers, an ad shows nothing and hands back the
// outcome set here, and sign-in succeeds at once as this machine's user, keeping what is reported.
using System;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // Both load at the end of the frame.
        public static void LoadScene(string sceneName) { Player.pendingScene = sceneName; }
        public static void LoadScene(int sceneBuildIndex) { Player.pendingScene = Player.SceneName(sceneBuildIndex); }
    }
}

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions { public Action<ShowResult> resultCallback; }

    public static class Advertisement
    {
        // Finished, unless the host or a test sets another outcome.
        public static ShowResult outcome = ShowResult.Finished;

        public static bool IsReady(string placementId) { return true; }

        public static void Show(string placementId, ShowOptions options)
        {
            Player.Report("[ad] " + placementId + ": " + outcome);
            options.resultCallback(outcome);
        }
    }
}

namespace UnityEngine.SocialPlatforms
{
    public class LocalUser
    {
        public bool authenticated;
        public string userName;
        public Texture2D image;

        public void Authenticate(Action<bool> callback)
        {
            authenticated = true;
            userName = Environment.UserName;
            image = new Texture2D { name = "avatar" };
            callback(true);
        }
    }
}

namespace UnityEngine
{
    public static class Social
    {
        public static LocalUser localUser = new LocalUser();
        static readonly SortedDictionary<string, double> achievements = new SortedDictionary<string, double>();
        static readonly SortedDictionary<string, long> scores = new SortedDictionary<string, long>();

        public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            achievements[achievementID] = progress;
            Player.Report("[social] progress " + achievementID + " " + progress);
            callback(true);
        }

        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            scores[board] = score;
            Player.Report("[social] score " + board + " " + score);
            callback(true);
        }

        public static void ShowAchievementsUI() { Player.Report("[social] achievements: " + string.Join(", ", achievements)); }
        public static void ShowLeaderboardUI() { Player.Report("[social] leaderboard: " + string.Join(", ", scores)); }
    }
}

/*
 * Drives Google Play Games sign-in, leaderboard display and score reporting from UI buttons, and
 * opens store pages. LoginButton sets a Login flag, activates the Play Games platform and starts
 * authentication. The leaderboard button reports the stored BestScore and then shows the board, or
 * falls back to login when the user is not signed in. Scores are only sent while the local user is
 * authenticated.
 */
using UnityEngine;
using GooglePlayGames;
using UnityEngine.SocialPlatforms;

public class GameCenter : MonoBehaviour
{
    void Start()
    {
        // The FakeScore object is hidden on every start after the first, because Fake is set to 1
        // right after this check.
        if (PlayerPrefs.GetInt("Fake")!=0 && GameObject.Find("FakeScore"))
        {
            GameObject.Find("FakeScore").SetActive(false);
        }

        PlayerPrefs.SetInt("Fake", 1);
    }

    public void LoginButton()
    {
        PlayerPrefs.SetInt("Login", 1);
        PlayGamesPlatform.Activate();
        Social.localUser.Authenticate((bool success) =>
        {
        });
    }

    public void GameCenteButton()
    {
        if (Social.localUser.authenticated)
        {
            HighScore_ReportScore(PlayerPrefs.GetInt("BestScore"));
            Social.ShowLeaderboardUI();
        }
        else
        {
            LoginButton();
        }
    }
    void ProcessAuthentication(bool success)
    {
    }

    public void HighScore_ReportScore(int bestScore)
    {
        if (Social.localUser.authenticated)
        {
            Social.ReportScore(bestScore, GooglePlayIds.leaderboard_tap_master__speed_test_best_score, (bool success) =>
            {
            });
        }
    }

    public void FakeScore()
    {
        // Sends a random score from 500 to 999, since the int overload of Random.Range excludes
        // its maximum.
        HighScore_ReportScore(Random.Range(500, 1000));
        PlayerPrefs.SetInt("Fake", 1);
    }

    public void RateButton()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.Lornevio.tapmaster");
    }

    public void MoreButton()
    {
        Application.OpenURL("https://play.google.com/store/apps/developer?id=Lornevio");
    }
}

/// <summary>
/// Identifier constants for the Play Games social calls, such as the leaderboard passed to
/// ReportScore above.
/// </summary>
public static class GooglePlayIds
{
    public const string achievement_tap_master__speed_test_1 = "YOUR_ACHIEVEMENT_1_ID";
    public const string achievement_tap_master__speed_test_2 = "YOUR_ACHIEVEMENT_2_ID";
    public const string achievement_tap_master__speed_test_3 = "YOUR_ACHIEVEMENT_3_ID";
    public const string achievement_tap_master__speed_test_4 = "YOUR_ACHIEVEMENT_4_ID";
    public const string achievement_tap_master__speed_test_5 = "YOUR_ACHIEVEMENT_5_ID";
    public const string leaderboard_tap_master__speed_test_best_score = "YOUR_LEADERBOARD_ID";
}

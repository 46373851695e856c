/*
 * Drives the game through Program.Start and Program.Play, then checks Program.Screen's text and
 * the console output, which the constructor redirects into the StringWriter that Printed reads.
 * xUnit builds a new instance for each test, so the constructor runs before every test and resets
 * the static state they share: PlayerPrefs, the engine's object list, BannerShow.Instance, the
 * time scale and the random seed. Helpers read tiles as indices into ButtonColors and build
 * "ButtonPress i" lines for the first tile that does or does not match the target colour.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The jobs, played through the example. They share static state, so one class runs them in turn.
/// </summary>
public class GameTests
{
    readonly StringWriter output = new();

    public GameTests()
    {
        PlayerPrefs.DeleteAll();
        // Objects is cleared outright rather than through Load, so objects kept by
        // DontDestroyOnLoad in the previous test go as well.
        Engine.Objects.Clear();
        BannerShow.Instance = null;
        Time.timeScale = 1f;
        UnityEngine.Random.InitState(1);
        Console.SetOut(output);
    }

    string Printed => output.ToString();

    static string Up => Program.Screen().Split('\n')[0];

    static GameController Game => GameObject.Find("GameScreen").GetComponent<GameController>();

    static void Play(params string[] lines) => Array.ForEach(lines, line => Program.Play(line));

    static void Start(params string[] lines)
    {
        Program.Start();
        Play(lines);
    }

    static int Colour(string path) => Array.IndexOf(Game.ButtonColors, GameObject.Find(path).GetComponent<Image>().color);

    static int[] Board() => Enumerable.Range(0, 25).Select(i => Colour("Board/Tile" + i)).ToArray();

    /// <summary>
    /// When target is true this presses the first tile whose colour equals the target's, and when
    /// false the first that differs; if no tile qualifies, FindIndex gives -1.
    /// </summary>
    static string Tap(bool target) => "ButtonPress " + Array.FindIndex(Board(), colour => (colour == Colour("UI/Color/Image")) == target);

    [Fact]
    public void PlayDealsABoard()
    {
        Start("PlayButton");

        Assert.Equal("Up: GameScreen", Up);
        Assert.All(Board().Append(Colour("UI/Color/Image")), colour => Assert.InRange(colour, 0, 4));
    }

    [Fact]
    public void TapScoresOnlyTheTargetAndStartsTheClock()
    {
        Start("PlayButton", "wait 1");
        string target = Tap(true);
        Program.Play(Tap(false));
        Assert.Contains("Sound: NoSounds", Printed);
        // The timer shows only the single 0.1-second frame after the wrong tap, so the 1-second
        // wait before any tap did not run the clock.
        Assert.EndsWith("Timer 09.9, score 0", Program.Screen());

        Program.Play(target);
        Assert.Contains("Sound: YesSounds", Printed);
        Assert.EndsWith("score 1", Program.Screen());
        // This compares tile indices: after the hit, the first tile matching the target is no
        // longer the one that was tapped.
        Assert.NotEqual(target, Tap(true));
    }

    [Fact]
    public void ClearingTheBoardDealsAnotherAndAddsTwoSeconds()
    {
        Start("PlayButton");
        int taps = 0;
        int[] before;
        do
        {
            before = Board();
            Program.Play(Tap(true));
            taps++;
        }
        while (!Printed.Contains("ClearSounds"));

        Assert.NotEqual(before, Board());
        // Each tap runs one 0.1-second frame, so n taps leave 10 + 2 - 0.1n; for example, 8 taps
        // give 11.2.
        Assert.Equal(12f - 0.1f * taps, Game.timer, 3);
    }

    [Fact]
    public void GameOverKeepsTheBestScoreUntilBeaten()
    {
        Start("PlayButton");
        Program.Play(Tap(true));
        // Two hits score 2, and 110 frames of 0.1 seconds outlast whatever time is left, which
        // ends the game.
        Play(Tap(true), "wait 11");
        Assert.Contains("Sound: GameOverSounds", Printed);
        Assert.Contains("Interstitial", Printed);
        Assert.EndsWith("Game over: score 2, best 2", Program.Screen());

        Program.Play("RestartButton");
        Assert.Contains("Interstitial YOUR_INTERSTITIAL_AD_UNIT_ID destroyed", Printed);
        Program.Play(Tap(false));
        Assert.EndsWith("Game over: score 0, best 2", Program.Play("wait 11"));
    }

    [Fact]
    public void PauseStopsTheClockAndEscapeGoesHome()
    {
        Start("PlayButton", "ButtonPress 0", "PauseButton");
        float paused = Game.timer;
        Program.Play("wait 1");
        Assert.Equal("Up: GameScreen, PauseScreen", Up);
        Assert.Equal(paused, Game.timer);

        Play("ResumeButton", "wait 1");
        Assert.Equal("Up: GameScreen", Up);
        Assert.True(Game.timer < paused);

        Program.Play("Escape");
        Assert.Equal("Up: GameScreen, PauseScreen", Up);
        Program.Play("Escape");
        // The second Escape, pressed with the pause screen up, goes home; StartsWith is used
        // because icons follow in the list.
        Assert.StartsWith("Up: HomeScreen", Up);
    }

    [Fact]
    public void HomeShowsTheHomeScreenAndRestartOpensANewGame()
    {
        Start("PlayButton", "ButtonPress 0", "HomeButton");
        Assert.StartsWith("Up: HomeScreen", Up);

        Play("PlayButton", "ButtonPress 0", "wait 1", "RestartButton");
        Assert.Equal("Up: GameScreen", Up);
        Assert.Equal(10f, Game.timer);

        Program.Play("HomeButton");
        Assert.StartsWith("Up: HomeScreen", Up);
    }

    [Fact]
    public void SoundSettingSilencesClicksAndStandsAfterALoad()
    {
        Start("SoundOnButton", "PlayButton", "ButtonPress 0", "HomeButton");
        Assert.Equal("Up: HomeScreen, SoundOff", Up);
        // ClickSound prints only while the Sound pref is "On", so the absence of any "Sound: "
        // line shows that the first press turned it off.
        Assert.DoesNotContain("Sound: ", Printed);

        Program.Play("SoundOffButton");
        Assert.Equal("Up: HomeScreen, SoundOn", Up);
        Play("PlayButton", "ButtonPress 0");
        Assert.Contains("Sound: ", Printed);
    }

    [Fact]
    public void ExitScreenQuitsAndUnknownButtonsAreSaid()
    {
        // Main reads these lines in turn; yesButtonExit quits before PlayButton is read, which the
        // absence of GameScreen in the output confirms.
        Console.SetIn(new StringReader("Nothing\nEscape\nyesButtonExit\nPlayButton\n"));
        Program.Main();

        Assert.Contains("No such button, or a wrong number: Nothing", Printed);
        Assert.Contains("Up: HomeScreen, SoundOn, FakeScore, ExitScreen\nQuits", Printed);
        Assert.DoesNotContain("GameScreen", Printed);
    }

    [Fact]
    public void LeaderboardSignsInThenReportsTheBest()
    {
        Start("GameCenteButton");
        Assert.Contains("Signed in", Printed);
        Assert.DoesNotContain("Leaderboard", Printed);

        PlayerPrefs.SetInt("BestScore", 42);
        Program.Play("GameCenteButton");
        Assert.Contains("best 42", Printed);

        Start("FakeScore", "GameCenteButton");
        Assert.InRange(int.Parse(Printed.Split("best ").Last()), 500, 999);
        Assert.DoesNotContain("FakeScore", Up);
    }

    [Fact]
    public void StoreButtonsOpenTheStorePages()
    {
        Start("RateButton", "MoreButton");

        Assert.Contains("Opens https://play.google.com/store/apps/details?id=com.Lornevio.tapmaster", Printed);
        Assert.Contains("developer?id=Lornevio", Printed);
    }

    [Fact]
    public void BannerIsRequestedOnceUnlessAdsAreBought()
    {
        PlayerPrefs.SetInt("AdsFree", 1);
        Program.Start();
        Assert.DoesNotContain("Banner", Printed);

        PlayerPrefs.SetInt("AdsFree", 0);
        Start("PlayButton", "HomeButton", "PlayButton", "HomeButton");
        // Splitting on the banner text gives one piece more than there were banners shown, so
        // Single after Skip(1) means exactly one over the four presses.
        Assert.Single(Printed.Split("shows at the Bottom").Skip(1));
        Assert.Single(Engine.Objects, o => o.name == "Banner");

        PlayerPrefs.SetInt("AdsFree", 1);
        // The single frame is where the change shows: the banner is hidden and then destroyed, and
        // that is the last thing printed.
        Program.Play("wait 0.1");
        Assert.EndsWith("hidden\nBanner YOUR_BANNER_AD_UNIT_ID destroyed\n", Printed);
    }
}

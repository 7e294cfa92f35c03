/*
 * Checks the rate-me prompt on a first launch, on a later launch after No, and after each answer.
 * RunFrames runs the scripts' Start before any flag is read.
 */
using UnityEngine;
using Xunit;

public class RateMeTests : GameTest
{
    static bool PromptUp
    {
        get { return Program.Find("RateMe").activeSelf; }
    }

    static bool GameStarted
    {
        // A started game needs both the Canvas shown again and InitState's flag set.
        get { return Program.Find("Canvas").activeSelf && Find<InitState>("InitState").gameStarted; }
    }

    [Fact]
    public void FirstLaunchShowsThePromptOverAHiddenCanvas()
    {
        Program.RunFrames();
        Assert.True(PromptUp);
        Assert.False(Program.Find("Canvas").activeSelf);
        Assert.False(Find<InitState>("InitState").gameStarted);
        // One AnalyticsTracking tap is expected to count one showing.
        Tap("RateMe", "AnalyticsTracking");
        Assert.Equal(1, Find<RateMe_ConnectingWithPlayers>("RateMe").shown);
    }

    [Fact]
    public void LaterLaunchAfterNoSkipsThePrompt()
    {
        // Saved before the first frame, so Start already sees it.
        PlayerPrefs.SetInt("SaidNo", 1);
        Program.RunFrames();
        Assert.False(PromptUp);
        Assert.True(GameStarted);
    }

    [Fact]
    public void RateOpensTheStorePageAndStartsTheGame()
    {
        // The store page's address is expected to carry Application.identifier, so the test sets
        // its own.
        Application.identifier = "com.sportier.test";
        Program.RunFrames();
        Tap("RateMe", "RateMe");
        Assert.Contains("https://play.google.com/store/apps/details?id=com.sportier.test", output.ToString());
        Assert.False(PromptUp);
        Assert.True(GameStarted);
    }

    [Fact]
    public void NoIsRememberedAndStartsTheGame()
    {
        Program.RunFrames();
        Tap("RateMe", "No");
        Assert.Equal(1, PlayerPrefs.GetInt("SaidNo"));
        Assert.False(PromptUp);
        Assert.True(GameStarted);
    }
}

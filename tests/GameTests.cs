/*
 * Drives the example's scenes through taps, frames and PlayerPrefs, and checks what the game
 * prints, saves, shows and loads. Each test starts from GameTest's fresh scenes and empty prefs.
 * Where a check needs the scripts' Start methods or their coroutines, Program.RunFrames runs them
 * first.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class GameTests : GameTest
{
    [Fact]
    public void RewardVideoShowsTheRewardedPlacement()
    {
        Tap("RewardVideo", "ShowRewardVideo");
        Assert.Contains("Showing ad: rewardedVideo", output.ToString());
    }

    [Fact]
    public void ScenesLoadAsTheButtonsAsk()
    {
        Tap("SceneManagerController", "LoadStore");
        // LoadStore is expected to save the scene it leaves under LastScene before the Store scene
        // loads.
        Assert.Equal("LevelSelection(Original)", PlayerPrefs.GetString("LastScene"));
        Assert.Equal("Store", SceneManager.GetActiveScene().name);
        Tap("SceneManagerController", "Back");
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
        // Loads only record the scene and leave the world as it is, so the LoadingScreen is still
        // there to check.
        Tap("StoreSceneManager", "LoadPreviousScene");
        Assert.True(Program.Find("LoadingScreen").activeSelf);
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
    }

    [Fact]
    public void EachLevelButtonShowsItsStars()
    {
        // Level 2 has no saved stars, so the expected counts are 2, 0 and 3.
        PlayerPrefs.SetInt("Level1Stars", 2);
        PlayerPrefs.SetInt("Level3Stars", 3);
        // The frame runs LevelSelectionManager.Start, which updates the stars on all three
        // buttons.
        Program.RunFrames();
        int[] shown = Find<LevelSelectionManager>("LevelSelection").levelButtons
            .Select(button => button.transform.Find("Stars").Cast<Transform>().Count(star => star.gameObject.activeSelf)).ToArray();
        Assert.Equal(new[] { 2, 0, 3 }, shown);
    }

    [Fact]
    public void SaveAndLoadKeepsBalanceScoresAndUnlocksInPlayerPrefs()
    {
        SaveAndLoad save = SaveAndLoad.Instance;
        save.SaveBalance(120.5f);
        save.SaveScore(3, 4);
        save.SaveScoreMax(3, 6);
        // Unlocking from level 3 is expected to set the key of the next level, Level4Unlocked.
        save.SetLevelUnlocked(3);
        Assert.Equal(120.5f, save.GetBalance());
        Assert.Equal(4, save.GetScoreForLevel(3));
        Assert.Equal(6, save.GetScoreMaxForLevel(3));
        Assert.Equal(1, PlayerPrefs.GetInt("Level4Unlocked"));
    }

    [Fact]
    public void SingletonFindsAnActiveInstanceElseAnInactiveOneElseNone()
    {
        GameObject hidden = Program.Find("CurrencySystem");
        // An inactive instance is passed over while an active one exists.
        hidden.SetActive(false);
        CurrencySystem active = new GameObject("Active").AddComponent<CurrencySystem>();
        Assert.Same(active, CurrencySystem.Instance);
        Object.Destroy(active.gameObject);
        Assert.Same(hidden.GetComponent<CurrencySystem>(), CurrencySystem.Instance);
        // Destroyed objects compare equal to null, so with both gone Instance is expected to be
        // null.
        Object.Destroy(hidden);
        Assert.Null(CurrencySystem.Instance);
    }

    [Fact]
    public void KeyTShootsThePropThenEachPrefabInItsPlaceTwoSecondsApart()
    {
        // Files from an earlier run would spoil the file counts.
        if (Directory.Exists("Screenshots"))
        {
            Directory.Delete("Screenshots", true);
        }
        Engine.RunFrame(0.1f);
        // The key counts as down only during the next frame, so the first frame has already run
        // Start.
        Engine.PressKey(KeyCode.T);
        Engine.RunFrame(0.1f);
        Assert.Equal(new[] { "Ball(Clone).png", "Prop" }, Directory.GetFiles("Screenshots").Select(Path.GetFileName).Order());
        Vector3 place = Program.Find("Ball(Clone)").transform.position;
        Assert.Equal((1f, 2f), (place.x, place.z));
        // The remaining shots wait two seconds each, that is 20 frames of 0.1 s. The last count is
        // one prop shot plus three prefab shots.
        Program.RunFrames();
        Assert.Equal(4, Directory.GetFiles("Screenshots").Length);
        Assert.DoesNotContain(Resources.FindObjectsOfTypeAll(typeof(GameObject)), go => ((GameObject)go).name.EndsWith("(Clone)"));
    }
}

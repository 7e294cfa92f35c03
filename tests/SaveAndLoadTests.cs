using UnityEngine;
using Xunit;

// The engine's state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class SaveAndLoadTests
{
    [Fact]
    public void KeepsBalanceScoresAndUnlocksInPlayerPrefs()
    {
        PlayerPrefs.DeleteAll();
        SaveAndLoad save = SaveAndLoad.Instance;
        save.SaveBalance(120.5f);
        save.SaveScore(3, 4);
        save.SaveScoreMax(3, 6);
        save.SetLevelUnlocked(3);
        Assert.Equal(120.5f, save.GetBalance());
        Assert.Equal(4, save.GetScoreForLevel(3));
        Assert.Equal(6, save.GetScoreMaxForLevel(3));
        Assert.Equal(1, PlayerPrefs.GetInt("Level4Unlocked"));
    }
}

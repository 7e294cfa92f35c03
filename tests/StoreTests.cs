/*
 * Checks the Purchaser's initialization, the product each button asks for and the StorePrompt's
 * balance check. It also checks how completed purchases change PlayerPrefs, the coin label, the
 * store tabs and the active scene. Buy requests are read back from the printed output. Completed
 * purchases are fed straight to ProcessPurchase.
 */
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;
using Xunit;

public class StoreTests : GameTest
{
    // In the order of Purchaser's buttons.
    static readonly string[] Products =
    {
        "com.sportier.250coins", "com.sportier.500coins", "com.sportier.1000coins", "com.sportier.2500coins", "com.sportier.10000coins",
        "com.sportier.unlockhugelevel1", "com.sportier.unlockhugelevel2", "com.sportier.unlockhugelevel3", "com.sportier.unlockhugelevel4", "com.sportier.unlockhugelevel5",
        "com.sportier.unlockeverything", "com.sportier.removeads"
    };

    /// <summary>
    /// Product ids of the PaymentDeclined failures, in print order, so comparing with Products
    /// checks both which products were asked for and their order.
    /// </summary>
    string[] Declined
    {
        get { return Regex.Matches(output.ToString(), "OnPurchaseFailed: FAIL. Product: '(.*)', PurchaseFailureReason: PaymentDeclined").Select(m => m.Groups[1].Value).ToArray(); }
    }

    /// <summary>
    /// Delivers a purchase of the id as if the store had completed it.
    /// </summary>
    static void Complete(string id)
    {
        Find<Purchaser>("Purchaser").ProcessPurchase(new PurchaseEventArgs(new Product(new ProductDefinition(id, id))));
    }

    [Fact]
    public void StartRegistersTheTwelveProductsWithTheStore()
    {
        // The controller is static, so one set by an earlier test's Start would survive. Clearing
        // it makes the Purchaser uninitialized.
        typeof(Purchaser).GetField("m_StoreController", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        Tap("Purchaser", "Buy250Coins");
        Tap("Purchaser", "RestorePurchases");
        Assert.Contains("BuyProductID FAIL. Not initialized.", output.ToString());
        Assert.Contains("RestorePurchases FAIL. Not initialized.", output.ToString());
        // Runs Purchaser's Start, which is expected to initialize the store.
        Program.RunFrames();
        Assert.Contains("OnInitialized: PASS", output.ToString());
        foreach (string id in Products)
        {
            // A decline for each id shows that each of the twelve was registered.
            Tap("Purchaser", "BuyItem", id);
        }
        Assert.Equal(Products, Declined);
    }

    [Fact]
    public void EachButtonBuysItsProductAndTheStoreAnswersUnpaid()
    {
        Program.RunFrames();
        foreach (string button in new[] { "Buy250Coins", "Buy500Coins", "Buy1000Coins", "Buy2500Coins", "Buy10000Coins",
            "BuyMegaTrack1", "BuyMegaTrack2", "BuyMegaTrack3", "BuyMegaTrack4", "BuyMegaTrack5", "UnlockEverything", "BuyUnlockAds" })
        {
            Tap("Purchaser", button);
        }
        // RemoveAds' own button asks for the same product again, making a thirteenth decline.
        Tap("RemoveAds", "BuyAdsRemoved");
        Assert.Equal(Products.Append("com.sportier.removeads"), Declined);
        // Declined purchases add no coins.
        Assert.Equal(0f, CurrencySystem.Instance.Balance);
    }

    [Fact]
    public void UnknownProductIdReportsItsFailure()
    {
        Program.RunFrames();
        // The id is not among the registered ones, so no request reaches the store and nothing is
        // declined.
        Tap("Purchaser", "BuyItem", "com.sportier.5000coins");
        Assert.Contains("BuyProductID: FAIL. Not purchasing product", output.ToString());
        Assert.Empty(Declined);
    }

    [Theory]
    [InlineData("com.sportier.250coins", 250)]
    [InlineData("com.sportier.500coins", 500)]
    [InlineData("com.sportier.1000coins", 1000)]
    [InlineData("com.sportier.2500coins", 2500)]
    [InlineData("com.sportier.10000coins", 10000)]
    public void CompletedCoinsAddToTheSavedBalanceAndTheLabel(string id, float coins)
    {
        Program.RunFrames();
        // Starting from 5 coins, the 250 pack gives 255 in PlayerPrefs and "255" on the label.
        ReferenceManager.Instance.saveAndLoad.SaveBalance(5f);
        Complete(id);
        Assert.Equal(coins + 5f, PlayerPrefs.GetFloat("Balance"));
        Assert.Equal((coins + 5f).ToString(), Find<Purchaser>("Purchaser").currencyLabel.text);
    }

    [Fact]
    public void CompletedRemoveAdsRemovesThem()
    {
        // No frame is needed: ProcessPurchase is called directly.
        Complete("com.sportier.removeads");
        Assert.Equal(1, PlayerPrefs.GetInt("AdsRemoved"));
    }

    [Fact]
    public void CompletedUnlockEverythingUnlocksEveryTabAndOpensTheFourth()
    {
        Program.RunFrames();
        Complete("com.sportier.unlockeverything");
        GameObject[] tabs = Find<Store_Controller>("Store").tabs;
        // Only the fourth tab, Tracks, stays open after the purchase.
        Assert.Equal(new[] { false, false, false, true }, tabs.Select(tab => tab.activeSelf));
        foreach (GameObject item in tabs.SelectMany(tab => tab.GetComponent<ShopSelection>().items))
        {
            // Keys are the item's name plus Unlocked, for example Balls1Unlocked.
            Assert.Equal(1, PlayerPrefs.GetInt(item.name + "Unlocked"));
            Assert.False(item.transform.Find("Lock").gameObject.activeSelf);
        }
        Assert.Equal(1, PlayerPrefs.GetInt("UnlockedEverything"));
    }

    [Fact]
    public void ATabShowsOnlyTheLocksOfItemsNotUnlockedBefore()
    {
        PlayerPrefs.SetInt("Clubs2Unlocked", 1);
        // Init is called directly, with no frame run.
        Find<ShopSelection>("Clubs").Init();
        // Only Clubs2 was unlocked, so only the middle lock is hidden.
        Assert.Equal(new[] { true, false, true }, Find<ShopSelection>("Clubs").items.Select(item => item.transform.Find("Lock").gameObject.activeSelf));
    }

    [Theory]
    [InlineData(1)]
    [InlineData(2)]
    [InlineData(3)]
    [InlineData(4)]
    [InlineData(5)]
    public void CompletedMegaTrackIsSavedAndItsSceneLoads(int track)
    {
        // For track 2 the id ends in unlockhugelevel2. The expected key is MegaTrack2Unlocked and
        // the expected scene is MegaTrack2.
        Complete("com.sportier.unlockhugelevel" + track);
        Assert.Equal(1, PlayerPrefs.GetInt("MegaTrack" + track + "Unlocked"));
        Assert.Equal("MegaTrack" + track, SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void CompletedUnknownProductIsReported()
    {
        Complete("com.sportier.5000coins");
        Assert.Contains("ProcessPurchase: FAIL. Unrecognized product: 'com.sportier.5000coins'", output.ToString());
    }

    [Fact]
    public void RestoreIsNotSupportedHere()
    {
        Program.RunFrames();
        Tap("Purchaser", "RestorePurchases");
        // Application.platform is always LinuxPlayer here.
        Assert.Contains("RestorePurchases FAIL. Not supported on this platform. Current = LinuxPlayer", output.ToString());
    }

    [Theory]
    [InlineData(99f, true)]
    [InlineData(100f, false)]
    public void StorePromptOpensOnlyWhenTheBalanceIsBelowThePrice(float balance, bool opens)
    {
        PlayerPrefs.SetFloat("Balance", balance);
        // SendMessage converts the text price "100" to the method's parameter type. It also
        // reaches the StorePrompt although BuildScenes left it inactive.
        Tap("StorePrompt", "CheckCurrency", "100");
        // A balance of 99 is below the price and opens the prompt. A balance of exactly 100 does
        // not.
        Assert.Equal(opens, Program.Find("StorePrompt").activeSelf);
    }
}

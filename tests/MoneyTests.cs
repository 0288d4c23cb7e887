/*
 * Covers the coin economy and the ad and store hooks: rewarded videos and their daily count, the
 * coin shop and purchase events, the animated coin label, ad start-up and the gap between
 * interstitials, the rate prompt, the Android bridge, and the video offers after a jump. Calls
 * that leave the game, such as SDK and Java calls, are checked as lines in Output through Lines.
 * Store results are injected by raising OpenIABEventManager.purchaseSucceededEvent directly, so
 * the payout path is tested without a store answering.
 */
using System;
using System.Linq;
using System.Threading;
using OnePF;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using Object = UnityEngine.Object;

public class MoneyTests : GameTest
{
    [Fact]
    public void AVideoWatchedFromTheMenuIsCountedAndRollsAReward()
    {
        Start();
        // With the argument WatchVideo, the count stored after today's date in DayWatchVideo
        // becomes 1, and the reward panel opens above the menu at depth 100.
        Run("tap Module.isAdShow WatchVideo", "wait 1");

        Assert.EndsWith(":1", Data.DayWatchVideo);
        RandomRewardUI reward = Find<RandomRewardUI>();
        Assert.Equal(100, reward.GetComponent<UIPanel>().depth);
        Assert.True(reward.OKButton.activeSelf);
        // The rolled prize, in the range 100–199, is read back from its label and paid only when
        // OK is tapped, so 100 plus the prize is expected afterwards.
        int prize = int.Parse(reward.labelReward.text);
        Assert.InRange(prize, 100, 199);
        Run("tap RandomRewardUI.OK", "wait 1");
        Assert.Equal(100 + prize, Data.PlayerCoin);

        // Today's count is kept by the menu; a new day starts it again.
        SceneManager.LoadScene("MenuGame");
        Run("wait 0.1");
        Assert.EndsWith(":1", Data.DayWatchVideo);
        DateTime yesterday = DateTime.Now.AddDays(-1);
        // A count of 3 dated yesterday is reset to 0 on the next menu load.
        Data.DayWatchVideo = yesterday.Day + ":" + yesterday.Month + ":" + yesterday.Year + ":3";
        SceneManager.LoadScene("MenuGame");
        Run("wait 0.1");
        Assert.EndsWith(":0", Data.DayWatchVideo);
        Assert.Equal(0, Engine.ErrorCount);
    }

    [Fact]
    public void TheCoinShopOpensTheStoreAnswersUnpaidAndOnlyAPaidPurchaseAddsThePack()
    {
        Start();
        Run("tap PlayerCoinShow.OpenShopCoin", "wait 0.1");
        Assert.True(ShopCoin.instance.gameObject.activeSelf);
        Assert.Equal(6, Object.FindObjectsOfType<ShopCoinItem>().Length);
        // Item 3 is the 62000-coin pack. With no store answering, the buy tap only logs
        // purchaseFailedEvent and pays nothing.
        Assert.Equal("62000", Object.FindObjectsOfType<ShopCoinItem>()[3].LabelNumCoin.text);

        Run("tap ShopCoinItem#3.Buy", "wait 1");
        Assert.Equal(100, Data.PlayerCoin);
        Assert.Contains("purchaseFailedEvent", Output);

        // A success event for the 999 product credits 62000, taking 100 to 62100, and plays the
        // thanks sound as the last one-shot.
        OpenIABEventManager.purchaseSucceededEvent(new Purchase("diving_product_pelsarex_999"));
        Engine.Frame();
        Assert.Equal(SoundManager.instance.thanksPurchase, SoundManager.instance.effects.lastOneShot);
        Assert.Equal(62100, Data.PlayerCoin);

        Run("tap ShopCoin.Hide");
        Assert.False(ShopCoin.instance.gameObject.activeSelf);
        Assert.Equal(0, Engine.ErrorCount);
    }

    [Fact]
    public void EachPaidPackCreditsItsCoinsAndAnUnknownOneTheSmallest()
    {
        Start();
        // Product suffixes and expected coins pair by index. The unknown suffix "1" is expected to
        // pay the smallest pack, 5000.
        string[] packs = { "099", "299", "599", "999", "2999", "4999", "1" };
        int[] coins = { 5000, 18000, 40000, 62000, 190000, 350000, 5000 };
        for (int i = 0; i < packs.Length; i++)
        {
            // Each payout is measured against the balance just before it, so earlier packs in the
            // loop don't affect the check.
            long before = Data.PlayerCoin;
            OpenIABEventManager.purchaseSucceededEvent(new Purchase("diving_product_pelsarex_" + packs[i]));
            Assert.Equal(before + coins[i], Data.PlayerCoin);
        }
    }

    [Fact]
    public void TheCoinDisplayCountsUpToTheNewTotal()
    {
        Start();
        UILabel label = Find<PlayerCoinShow>().LabelPlayerCoin;
        Data.PlayerCoin += 1000;
        Run("wait 0.1");
        // After 0.1 s the label must be part-way, strictly between the old 100 and the new 1100,
        // which shows it counts up instead of jumping. A further second lets it reach 1100.
        Assert.InRange(int.Parse(label.text), 101, 1099);
        Run("wait 1");
        Assert.Equal("1100", label.text);
    }

    [Fact]
    public void TheAdSdksStartOnceAndInterstitialsKeepTheirGapWhileRewardedVideosPay()
    {
        Start();
        SceneManager.LoadScene("MenuGame");
        Run("wait 0.1");
        // Loading the menu twice must not start the ad SDK a second time, so its init line appears
        // once.
        Assert.Single(Lines("ironSource: init rewardedvideo,interstitial,offerwall,banner"));
        Assert.NotEmpty(Lines("ironSource: loadBanner BOTTOM"));
        Assert.NotEmpty(Lines("ironSource: loadInterstitial"));
        Assert.True(Facebook.Unity.FB.IsInitialized);

        ShowAdmob ads = ShowAdmob.Instance;
        // Two back-to-back calls show one interstitial. After 30 s of game time a third call shows
        // again, making two in all.
        ads.ShowInterstitial();
        ads.ShowInterstitial();
        Assert.Single(Lines("ironSource: showInterstitial"));
        Run("wait 30");
        ads.ShowInterstitial();
        Assert.Equal(2, Lines("ironSource: showInterstitial").Count());

        // A rewarded video shown with the argument "reward" invokes the reward event once.
        Run("tap ShowAdmob.ShowAd reward");
        Assert.Single(Lines("event reward invoked"));
        Assert.Equal(0, Engine.ErrorCount);
    }

    [Fact]
    public void TheRatePromptShowsEverySecondCallUntilDeclinedOrRated()
    {
        Start();
        RateUsPanel rate = RateUsPanel.instance;
        // The prompt opens only on every second ShowRate call.
        Run("tap RateUsPanel.ShowRate");
        Assert.False(rate.group.activeSelf);
        Run("tap RateUsPanel.ShowRate");
        Assert.True(rate.group.activeSelf);
        Run("tap RateUsPanel.HideRate");
        Assert.False(rate.group.activeSelf);

        // Never stores RateInt 1 and Rate stores 2, and after either one, further pairs of calls
        // keep the prompt closed. Rating also pays 1000 coins (100 to 1100) and opens a web page.
        Run("tap RateUsPanel.Never");
        Assert.Equal(1, rate.RateInt);
        Run("tap RateUsPanel.ShowRate", "tap RateUsPanel.ShowRate");
        Assert.False(rate.group.activeSelf);

        Run("tap RateUsPanel.Rate");
        Assert.Equal(2, rate.RateInt);
        Assert.Equal(1100, Data.PlayerCoin);
        Assert.Contains("Application.OpenURL: http://", Output);
        Run("tap RateUsPanel.ShowRate", "tap RateUsPanel.ShowRate");
        Assert.False(rate.group.activeSelf);
    }

    [Fact]
    public void TheAndroidBridgeCallsTheShellAndGivesThePackPrices()
    {
        Start();
        // Each bridge call must log its Java call exactly once.
        Run("tap Module.isAdShowFailed", "tap Module.isAdShowWin", "tap Module.isRemoveAds", "tap Module.isAdShow Golden");

        Assert.Single(Lines("Android: com.studio.shell.assist.SDKAssist.showFailed()"));
        Assert.Single(Lines("Android: com.studio.shell.assist.SDKAssist.showWin()"));
        Assert.Single(Lines("Android: com.studio.shell.assist.SDKAssist.onNoAd()"));
        Assert.False(Module.isRewardLoaded("SaveMe"));
        // The string price lookup answers indexes 0–5 and the integer one 1–6, as these pairs
        // show. Outside those ranges they give an empty string and 0.
        Assert.Equal(new[] { "10000Coins", "200000Coins", "" }, new[] { Module.getCoinPriceStr(0), Module.getCoinPriceStr(5), Module.getCoinPriceStr(6) });
        Assert.Equal(new[] { 10000, 200000, 0 }, new[] { Module.getCoinPriceInt(1), Module.getCoinPriceInt(6), Module.getCoinPriceInt(0) });
        Assert.Throws<NullReferenceException>(() => Module.ThrowNull());
        Assert.Equal(0, Engine.ErrorCount);
    }

    [Fact]
    public void TheCrateAndDoneJumpScreensHideTheirVideoOffersWhenTheWebCheckFails()
    {
        // Map 2 and a 17-second wait end a run on the done-jump screen with the crate shown.
        PlayMap(2);
        Jump();
        Run("wait 17");
        IngameUI ui = Game.IngameUI;
        UIDoneJump done = ui.PanelDoneJump;
        Assert.True(done.gameObject.activeSelf);
        Assert.True(ui.CrateUI.gameObject.activeSelf);

        // The offers hide only after the web check fails, so frames are stepped with a 20 ms real
        // sleep, up to 750 rounds or about 15 s, until the button goes inactive.
        for (int i = 0; i < 750 && done.ViewVideoButton.activeSelf; i++)
        {
            Engine.Frame();
            Thread.Sleep(20);
        }
        Assert.False(done.ViewVideoButton.activeSelf);
        Assert.False(done.LabelCoinsForVideo.gameObject.activeInHierarchy);
        Assert.False(ui.CrateUI.labelDoubleup.gameObject.activeInHierarchy);
    }
}

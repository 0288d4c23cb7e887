using OnePF;
using UnityEngine;
using Xunit;

public class MoneyTests : GameTest
{
    [Fact]
    public void AVideoWatchedFromTheMenuIsCountedAndRollsAReward()
    {
        Start();
        Run("tap Module.isAdShow WatchVideo", "wait 1");

        Assert.EndsWith(":1", Data.DayWatchVideo);
        RandomRewardUI reward = Find<RandomRewardUI>();
        Assert.Equal(100, reward.GetComponent<UIPanel>().depth);
        Assert.True(reward.OKButton.activeSelf);
        int prize = int.Parse(reward.labelReward.text);
        Assert.InRange(prize, 100, 199);
        Run("tap RandomRewardUI.OK", "wait 1");
        Assert.Equal(100 + prize, Data.PlayerCoin);
        Assert.Equal(0, Engine.ErrorCount);
    }

    [Fact]
    public void TheCoinShopOpensTheStoreAnswersUnpaidAndOnlyAPaidPurchaseAddsThePack()
    {
        Start();
        Run("tap PlayerCoinShow.OpenShopCoin", "wait 0.1");
        Assert.True(ShopCoin.instance.gameObject.activeSelf);
        Assert.Equal(6, Object.FindObjectsOfType<ShopCoinItem>().Length);
        Assert.Equal("62000", Object.FindObjectsOfType<ShopCoinItem>()[3].LabelNumCoin.text);

        Run("tap ShopCoinItem#3.Buy", "wait 1");
        Assert.Equal(100, Data.PlayerCoin);
        Assert.Contains("purchaseFailedEvent", Output);

        OpenIABEventManager.purchaseSucceededEvent(new Purchase("diving_product_pelsarex_999"));
        Engine.Frame();
        Assert.Equal(SoundManager.instance.thanksPurchase, SoundManager.instance.effects.lastOneShot);
        Assert.Equal(62100, Data.PlayerCoin);

        Run("tap ShopCoin.Hide");
        Assert.False(ShopCoin.instance.gameObject.activeSelf);
        Assert.Equal(0, Engine.ErrorCount);
    }
}

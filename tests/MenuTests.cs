using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
    [Fact]
    public void FirstStartSeedsTheSaveShowsTheMenuAndOpensTheDailyBonus()
    {
        Start();

        Assert.Equal(100, Data.PlayerCoin);
        Assert.Equal(new[] { 0, 1, 2 }, Data.UnlockedMapID);
        Assert.Equal(new[] { 0, 1, 3 }, Data.UnlockedStickmanID);
        Assert.Equal(new[] { 0, 1 }, Data.UnlockedTuckID);
        Assert.Equal(new[] { 22, 10, 12 }, new[] { Data.listTuck.Count, Data.listMap.Count, Data.listStickman.Count });
        Assert.StartsWith("Make 5 successful jumps", Data.CurrentPlayerGoal.Description);
        Assert.Equal("1 PLAYER", Find<MenuUILang>().lb1Play.text);
        Assert.Equal("100", Find<PlayerCoinShow>().LabelPlayerCoin.text);
        Assert.True(SoundManager.instance.source.isPlaying);
        Assert.Equal("Today", Find<DailyBonusUI>().itemList[0].labelDay.text);
        Assert.Equal(0, Engine.ErrorCount);
    }

    [Fact]
    public void SelectingAMapLoadsTheOnePlayerGameOnIt()
    {
        PlayMap(1);

        Assert.Equal("StickManDiving", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        Assert.Equal(1, GameplayController.instance.currentMap.mapID);
        UIPrepare prepare = GameplayController.instance.IngameUI.PanelPrepare;
        Assert.True(prepare.gameObject.activeInHierarchy);
        Assert.Equal("LIGHT HOUSE", prepare.LabelMapName.text);
        Assert.Equal("ROUND 1", prepare.LabelMapRound.text);
        Assert.Equal(0, Engine.ErrorCount);
    }
}

/*
 * Checks the main menu scene from a first start: the values seeded into the save, the daily bonus,
 * the sound and replay switches, the map lists with buying and choosing a map, quitting and the
 * language labels. Each test calls Start, drives the scene with Run steps such as "tap
 * Class.Method" and "wait seconds", then asserts on Data, scene objects found with Find and
 * Engine.ErrorCount. After each SceneManager.LoadScene there is a short wait, so the new scene's
 * objects exist before Find looks them up.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using Object = UnityEngine.Object;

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
        // The first bonus item reads "Today" because no bonus has been claimed on a fresh save, so
        // the panel opens on day one.
        Assert.Equal("Today", Find<DailyBonusUI>().itemList[0].labelDay.text);
        Assert.Equal(0, Engine.ErrorCount);
    }

    [Fact]
    public void TheDailyBonusPaysTodaysPrizeOncePerDayAndWrapsAfterTheSixthDay()
    {
        Start();
        DailyBonusUI daily = Find<DailyBonusUI>();
        // Claiming day one adds 250 to the seeded 100, giving 350, and the wait lets the panel
        // finish hiding before it is checked.
        Run("tap DailyBonusUI.StartHide", "wait 1.5");
        Assert.Equal(350, Data.PlayerCoin);
        Assert.False(daily.gameObject.activeSelf);

        // A reload on the same day must not open the panel again, so Find returns null.
        SceneManager.LoadScene("MenuGame");
        Run("wait 0.1");
        Assert.Null(Find<DailyBonusUI>());

        DateTime yesterday = DateTime.Now.AddDays(-1);
        // The saved value is day:month:year:count. Dating it yesterday with a count of 5 makes
        // today the sixth item (index 5, prize 1500) with the five before it ticked, and the
        // stored count then reads 0.
        Data.CurrentDailyBonus = yesterday.Day + ":" + yesterday.Month + ":" + yesterday.Year + ":5";
        SceneManager.LoadScene("MenuGame");
        Run("wait 0.1");
        daily = Find<DailyBonusUI>();
        Assert.Equal("Today", daily.itemList[5].labelDay.text);
        Assert.Equal("1500", daily.itemList[5].labelPrize.text);
        Assert.True(daily.itemList.Take(5).All(day => day.tickIcon.activeSelf));
        Assert.EndsWith(":0", Data.CurrentDailyBonus);
        Assert.Equal(0, Engine.ErrorCount);
    }

    [Fact]
    public void TheSoundAndReplaySwitchesFlip()
    {
        Start();
        // Each tap flips the setting. With sound off the button sprite takes the "-1" name and the
        // music source stops, and turning sound back on restarts playback.
        Run("tap MenuUI.Sound");
        Assert.False(GameConfig.instance.isSound);
        Assert.Equal("button-sound-1", Find<MenuUI>().soundSpr.spriteName);
        Assert.False(SoundManager.instance.source.isPlaying);

        Run("tap MenuUI.Sound");
        Assert.True(GameConfig.instance.isSound);
        Assert.Equal("button-sound", Find<MenuUI>().soundSpr.spriteName);
        Assert.True(SoundManager.instance.source.isPlaying);

        Run("tap MenuUI.ReplayButton");
        Assert.False(GameConfig.instance.isReplay);
        Run("tap MenuUI.ReplayButton");
        Assert.True(GameConfig.instance.isReplay);
    }

    [Fact]
    public void TheMapListsShowEveryMapOrTheTwoPlayerOnesAndGoBack()
    {
        Start();
        Run("tap MapUI.ShowMapUI1P");
        // The test relies on FindObjectsOfType returning the maps in list order, so index 3 is map
        // 3, the first map not owned after a first start, priced 1000.
        MapItem[] maps = Object.FindObjectsOfType<MapItem>();
        Assert.Equal(10, maps.Length);
        Assert.Equal(new[] { true, true, true, false }, maps.Take(4).Select(m => m.Select.activeSelf));
        Assert.Equal("1000", maps[3].LabelPrice.text);
        Assert.Null(Find<MenuUI>());

        Run("tap MapUI.HideMapUI");
        Assert.NotNull(Find<MenuUI>());
        Assert.Null(Find<MapUI>());

        // The two-player list shows only maps 0, 1 and 5.
        Run("tap MapUI.ShowMapUI2P");
        Assert.Equal(new[] { 0, 1, 5 }, Object.FindObjectsOfType<MapItem>().Select(m => m.ConnectedID));
        Assert.Equal(0, Engine.ErrorCount);
    }

    [Fact]
    public void AMapIsBoughtOnlyWithEnoughCoins()
    {
        Start();
        // Map 3 costs 1000. With 100 coins the tap leaves the balance and the unlock list
        // unchanged; at 1500 the same tap takes the price and leaves 500.
        Run("tap MapUI.ShowMapUI1P", "tap MapItem#3.BuyMap");
        Assert.Equal(100, Data.PlayerCoin);
        Assert.False(Data.CheckHasMap(3));

        Data.PlayerCoin = 1500;
        Run("tap MapItem#3.BuyMap");
        Assert.Equal(500, Data.PlayerCoin);
        Assert.True(Data.CheckHasMap(3));
        Assert.True(Object.FindObjectsOfType<MapItem>()[3].Select.activeSelf);
    }

    [Fact]
    public void SelectingAMapLoadsTheOnePlayerGameOnIt()
    {
        // PlayMap(1) starts from the menu and picks map 1, so the one-player scene opens on its
        // prepare panel at round 1.
        PlayMap(1);

        Assert.Equal("StickManDiving", SceneManager.GetActiveScene().name);
        Assert.Equal(1, GameplayController.instance.currentMap.mapID);
        UIPrepare prepare = GameplayController.instance.IngameUI.PanelPrepare;
        Assert.True(prepare.gameObject.activeInHierarchy);
        Assert.Equal("LIGHT HOUSE", prepare.LabelMapName.text);
        Assert.Equal("ROUND 1", prepare.LabelMapRound.text);
        Assert.Equal(0, Engine.ErrorCount);
    }

    [Fact]
    public void ExitQuitsTheProgram()
    {
        Start();
        Run("tap MenuUI.Exit");

        // The quit request is read back from Engine.QuitRequested.
        Assert.True(Engine.QuitRequested);
    }

    [Fact]
    public void EachLanguagePanelFillsEveryLabel()
    {
        Start();
        AssertFilled(Find<MenuUILang>());
        // Choosing map 0 and waiting one second loads the one-player scene so its language panel
        // can be checked; the two-player scene is then loaded directly.
        Run("tap MapUI.ShowMapUI1P", "tap MapItem#0.SelectMap", "wait 1");
        AssertFilled(Find<IngameUILang>());
        Assert.Equal(MultiLanguage.MENU_PAUSETITLE[0], Find<IngameUILang>().lbPauseTitle.text);
        SceneManager.LoadScene("StickManDiving2P");
        Run("wait 0.1");
        AssertFilled(Find<Ingame2PUILang>());
        Assert.Equal(MultiLanguage.UI2P_TOUCH[0], Find<Ingame2PUILang>().lbTouchSide2.text);
    }

    /// <summary>
    /// Finds every public field of type UILabel on the panel by reflection and requires its text to
    /// be non-empty. A label field left null fails with a NullReferenceException when its text is
    /// read.
    /// </summary>
    static void AssertFilled(MonoBehaviour panel)
    {
        Assert.All(panel.GetType().GetFields().Where(f => f.FieldType == typeof(UILabel)),
            f => Assert.NotEqual(string.Empty, ((UILabel)f.GetValue(panel)).text));
    }
}

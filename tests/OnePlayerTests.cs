/*
 * Plays the one-player scene: starting with a chosen stickman and trick, stage and round counting,
 * the done-jump payout and records, goals, buying tricks and stickmen in game, save-me, pause,
 * leaving to the menu, first-time help and the pose tool. Most tests begin with PlayMap(0), then
 * use Jump or TuckedDive and timed waits so the run reaches the state under test. Payouts are
 * checked against the 100 coins of the seeded save.
 */
using System;
using System.Globalization;
using System.Linq;
using SimpleJSON;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using Object = UnityEngine.Object;

public class OnePlayerTests : GameTest
{
    [Fact]
    public void AGameStartsWithTheChosenStickmanAndTrickOnStageZero()
    {
        Start();
        // The choice is set on GameConfig before the map is picked, so the new scene spawns
        // stickman 3 with trick 1 at spawn point 0 in the IDLE state.
        GameConfig.instance.currentStickmanID = 3;
        GameConfig.instance.currentTuckID = 1;
        Run("tap MapUI.ShowMapUI1P", "tap MapItem#0.SelectMap", "wait 1");

        Stickman diver = Game.ControlStickman;
        Assert.Equal(3, diver.stickid);
        Assert.Equal(1, diver.currentTuck.id);
        Assert.Equal(StickmanState.IDLE, diver.stickState);
        Assert.Equal(Game.currentMap.PlayerSpawnPos[0].position, diver.transform.position);
        Assert.Equal("Frontflip Pike", Find<IngameUILang>().lbTuckName.text);
        Assert.Equal(Game.currentMap.BallPosition[0], Game.ConePlace.position.x);
        UIPrepare prepare = Game.IngameUI.PanelPrepare;
        Assert.Equal("0", prepare.LabelJumpCount.text);
        // The height label is GetJumpHeight scaled by 0.1 and rounded, with an "m" suffix: a
        // height of 250 shows "25m".
        Assert.Equal(Mathf.RoundToInt(Game.GetJumpHeight() * 0.1f) + "m", prepare.LabelJumpMeter.text);
        Assert.Equal("0", prepare.LabelFlipCount.text);
        // The goal text adds progress on a new line as (current/amount), here (0/5) for the seeded
        // five-jump goal.
        Assert.Equal(Data.CurrentPlayerGoal.Description + "\n(0/5)", Game.IngameUI.GoalUI.goalDesc.text);
        Assert.Equal(0, Engine.ErrorCount);
    }

    [Fact]
    public void StagesWrapIntoRoundsAndCoinsAreCappedByTheStage()
    {
        PlayMap(0);
        // Stages run 0–2 inside a round. Two increases reach stage 2, a third wraps to stage 0 of
        // round 1, and JumpCount keeps counting up to 3.
        Run("tap GameplayController.IncreaseLevelProgress", "tap GameplayController.IncreaseLevelProgress");
        Assert.Equal(new[] { 2, 0, 2 }, new[] { Game.CurrentStage, Game.CurrentLevel, Game.JumpCount });
        Run("tap GameplayController.IncreaseLevelProgress");
        Assert.Equal(new[] { 0, 1, 3 }, new[] { Game.CurrentStage, Game.CurrentLevel, Game.JumpCount });

        // At a high round on stage 2, ten fresh starts never place more than six coins, which
        // shows the cap.
        Game.CurrentLevel = 40;
        Game.CurrentStage = 2;
        int most = 0;
        for (int i = 0; i < 10; i++)
        {
            Run("tap GameplayController.StartNewGame");
            most = Math.Max(most, Object.FindObjectsOfType<FlyingCoin>().Length);
        }
        Assert.Equal(6, most);
    }

    [Fact]
    public void TheDoneJumpScreenPaysTheRunSavesRecordsAndOffersAVideoAndANewStickman()
    {
        PlayMap(0);
        TuckedDive();
        Run("wait 3");
        // Flips are read before the second Jump so the done-jump figures can be predicted from
        // them.
        float flips = Game.FlipCount;
        Jump();
        Run("wait 12");

        UIDoneJump done = Game.IngameUI.PanelDoneJump;
        Assert.True(done.gameObject.activeSelf);
        // The run counts one jump and no collected coins. The best-jump label shows 0 while the
        // saved best becomes 1.
        Assert.Equal(new[] { "1", "0", flips.ToString(), "+ 0" }, new[] { done.LabelNumJump.text, done.LabelBestJump.text, done.LabelNumFlip.text, done.LabelCoinsCollected.text });
        // Flip coins are half the flips, cut down to an integer, so 7.5 flips pay 3. They are
        // added to the seeded 100.
        int flipCoins = (int)(flips * 0.5f);
        Assert.Equal("+ " + flipCoins, done.LabelCoinsFlip.text);
        Assert.Equal(100 + flipCoins, Data.PlayerCoin);
        Assert.Equal(1, Data.PlayerBestJumps);
        Assert.Equal(flips, Data.PlayerBestFlips);
        Assert.True(done.RJump.activeSelf && done.RFlips.activeSelf);
        Assert.Contains("show fireworks", Output);
        // Finishing the run also shows one interstitial and fireworks.
        Assert.Single(Lines("ironSource: showInterstitial"));

        // Two characters before the number on the video offer label are skipped. Watching adds
        // that number and hides the button.
        int video = int.Parse(done.LabelCoinsForVideo.text.Substring(2));
        Run("tap Module.isAdShow ViewVideo", "wait 0.1");
        Assert.Equal(100 + flipCoins + video, Data.PlayerCoin);
        Assert.False(done.ViewVideoButton.activeSelf);

        // Choosing a new stickman closes the results, opens the stickman list and puts the
        // stickman back at spawn point 0.
        Run("tap UIDoneJump.SelectNewStickman");
        Assert.False(done.gameObject.activeSelf);
        Assert.True(Game.IngameUI.PanelSticks.activeSelf);
        Assert.Equal(Game.currentMap.PlayerSpawnPos[0].position, Game.ControlStickman.transform.position);
        Assert.Equal(0, Engine.ErrorCount);
    }

    [Fact]
    public void AMatchingJumpCountsTowardTheKeptGoalWhichIsRenewedWhenDone()
    {
        Start();
        // Character and trick of -1 with progress 4 make the kept goal a five-jump goal for any
        // stickman, one jump from done.
        Data.PlayerGoalCharacter = -1;
        Data.PlayerGoalTrick = -1;
        Data.PlayerGoalProgress = 4;
        Engine.Reset();
        PlayMap(0);
        Assert.Equal("Make 5 successful jumps", Data.CurrentPlayerGoal.Description);

        // The tucked dive counts as a matching jump and takes progress to 5. The goal only moves
        // to level 1, with progress 0 and a flip-count kind, once the done-jump screen shows.
        TuckedDive();
        Assert.Equal(5, Data.PlayerGoalProgress);
        Run("tap IngameUI.ShowDoneJump");
        Assert.Equal(1, Data.PlayerGoalLevel);
        Assert.Equal(0, Data.PlayerGoalProgress);
        Assert.Equal(GoalType.FlipCount, Data.CurrentPlayerGoal.Type);
    }

    [Fact]
    public void TheTrickListBuysALockedTrickWithEnoughCoinsAndTakesAnOwnedOne()
    {
        PlayMap(0);
        Run("tap IngameUI.LoadTricksList");
        TrickItem[] tricks = Object.FindObjectsOfType<TrickItem>();
        // All 22 tricks are listed. Trick 2 costs 200 and is locked after a first start, and the
        // touch area is hidden while the list is open.
        Assert.Equal(22, tricks.Length);
        Assert.Equal("Reserve Frontflip", tricks[2].tuckName.text);
        Assert.EndsWith("Flip coin bonus: 25%", tricks[2].tuckDesc.text);
        Assert.Equal("200", tricks[2].tuckPrice.text);
        Assert.True(tricks[2].lockIcon.activeSelf);
        Assert.False(Game.touchCanvas.activeSelf);

        // The first tap, with 100 coins, changes nothing. At 1000 the tap buys the trick (800
        // left) and unlocks it. A further tap on the owned trick puts it on the stickman, closes
        // the list, empties its grid and brings the touch area back.
        Run("tap TrickItem#2.SelectItem");
        Assert.Equal(100, Data.PlayerCoin);
        Assert.True(tricks[2].lockIcon.activeSelf);
        Data.PlayerCoin = 1000;
        Run("tap TrickItem#2.SelectItem");
        Assert.Equal(800, Data.PlayerCoin);
        Assert.True(Data.CheckHasTuck(2));
        Assert.False(tricks[2].lockIcon.activeSelf);

        Run("tap TrickItem#2.SelectItem");
        Assert.Equal(2, Game.ControlStickman.currentTuck.id);
        Assert.Equal("Reserve Frontflip", Find<IngameUILang>().lbTuckName.text);
        Assert.Equal(StickmanState.IDLE, Game.ControlStickman.stickState);
        Assert.False(Game.IngameUI.PanelTricks.activeSelf);
        Assert.Equal(0, Game.IngameUI.gridTricks.transform.childCount);
        Assert.True(Game.touchCanvas.activeSelf);
        Assert.Equal(0, Engine.ErrorCount);
    }

    [Fact]
    public void TheStickmanListBuysALockedCharacterWithEnoughCoinsAndPutsAnOwnedOneInPlace()
    {
        PlayMap(0);
        Run("tap IngameUI.LoadSticksList");
        StickmanItem[] sticks = Object.FindObjectsOfType<StickmanItem>();
        Assert.Equal(12, sticks.Length);
        // Stickman 2 is listed with its difficulty, jump, rotation and a price of 500.
        Assert.Equal(new[] { "Zombie Stickman", "Medium", "Leaping", "Normal", "500" },
            new[] { sticks[2].stickName.text, sticks[2].Difficulty.text, sticks[2].Jump.text, sticks[2].Rotate.text, sticks[2].stickPrice.text });
        Assert.True(sticks[2].Lock.activeSelf);

        // With 100 coins the buy fails, and at 600 it leaves 100. The next tap on the owned
        // stickman swaps it in and saves it as the current choice.
        Run("tap StickmanItem#2.SelectItem");
        Assert.Equal(100, Data.PlayerCoin);
        Data.PlayerCoin = 600;
        Run("tap StickmanItem#2.SelectItem");
        Assert.Equal(100, Data.PlayerCoin);
        Assert.False(sticks[2].Lock.activeSelf);

        Run("tap StickmanItem#2.SelectItem");
        Assert.Equal(2, Game.ControlStickman.stickid);
        Assert.Equal(2, GameConfig.instance.currentStickmanID);
        Assert.False(Game.IngameUI.PanelSticks.activeSelf);
        Assert.Equal(0, Engine.ErrorCount);
    }

    [Fact]
    public void AFailFromTheSecondRoundCountsDownSaveMeThenShowsTheDoneJumpScreen()
    {
        PlayMap(0);
        // A failed jump from round 1 offers save-me. The fill bar is checked part-way through its
        // countdown, and about 3 s later the offer gives way to the done-jump screen.
        Game.CurrentLevel = 1;
        Jump();
        Run("wait 10.5");
        SaveMeUI saveMe = Game.IngameUI.SaveMeUI;
        Assert.True(saveMe.gameObject.activeSelf);
        Assert.InRange(saveMe.sprthanhchay.fillAmount, 0.1f, 0.9f);

        Run("wait 3");
        Assert.False(saveMe.gameObject.activeSelf);
        Assert.True(Game.IngameUI.PanelDoneJump.gameObject.activeSelf);
        Assert.Equal(0, Engine.ErrorCount);
    }

    [Fact]
    public void SaveMePlaysTheStageAgainKeepingTheRoundButOnlyOnce()
    {
        PlayMap(0);
        Game.CurrentLevel = 1;
        Jump();
        // Watching the SaveMe video restarts the stage at the same round with an idle stickman. A
        // second failure skips the offer and goes to the done-jump screen.
        Run("wait 10.5", "tap Module.isAdShow SaveMe", "wait 0.1");
        Assert.False(Game.IngameUI.SaveMeUI.gameObject.activeSelf);
        Assert.Equal(1, Game.CurrentLevel);
        Assert.Equal(StickmanState.IDLE, Game.ControlStickman.stickState);

        Jump();
        Run("wait 12");
        Assert.True(Game.IngameUI.PanelDoneJump.gameObject.activeSelf);
        Assert.Equal(0, Engine.ErrorCount);
    }

    [Fact]
    public void PauseFreezesTheGameAndHidesTheTouchAreaUntilResumed()
    {
        PlayMap(0);
        Jump();
        // Pause is tapped a second into the jump, while the body is moving. Its position must stay
        // the same through two paused seconds and change within half a second of resuming.
        Run("wait 1", "tap PauseGameUI.Show");
        Transform diver = Game.ControlStickman.Body.transform;
        Vector3 at = diver.position;
        Run("wait 2");
        Assert.Equal(at, diver.position);
        Assert.False(Game.touchCanvas.activeSelf);
        PauseGameUI pause = Find<PauseGameUI>();
        Assert.True(pause.PopUp.activeSelf);
        Assert.False(pause.ButtonPause.activeSelf);

        Run("tap PauseGameUI.Hide", "wait 0.5");
        Assert.NotEqual(at, diver.position);
        Assert.True(Game.touchCanvas.activeSelf);
        Assert.False(pause.PopUp.activeSelf);
    }

    [Theory]
    [InlineData("IngameUI.ExitOnPrepare", 0)]
    [InlineData("IngameUI.ShowConfirmExit 1", 1)]
    [InlineData("UIDoneJump.Play2PMode", 2)]
    public void LeavingLoadsTheMenuAtItsPage(string button, int page)
    {
        PlayMap(0);
        Run("tap " + button, "wait 1");

        Assert.Equal("MenuGame", SceneManager.GetActiveScene().name);
        Assert.Equal(page, GameConfig.instance.MenuLoadStage);
        Assert.Equal(page == 0, Find<MenuUI>() != null);
        // Page 0 is the menu's first screen, and pages 1 and 2 are the map list in 1P or 2P mode.
        // The array gives the mode label expected for each page.
        Assert.Equal(new[] { null, "1P", "2P" }[page], Find<MapUI>() == null ? null : Find<MapUI>().LabelMode.text);
        Assert.Equal(0, Engine.ErrorCount);
    }

    [Fact]
    public void TheHelpShowsDuringTheFirstPlaysOnly()
    {
        PlayMap(0);
        IngameUI ui = Game.IngameUI;
        // On a fresh save, help shows on the prepare panel and while tucking, and the tuck help is
        // gone after 3.1 s.
        Assert.True(ui.PanelPrepare.HelpFirstTime.activeSelf);
        Jump();
        Assert.True(ui.HelpTuckFirstTime.activeSelf);
        Run("wait 3.1");
        Assert.False(ui.HelpTuckFirstTime.activeSelf);

        // With FirstTime set to 10, reloading the trick no longer shows either help.
        Data.FirstTime = 10;
        Run("tap GameplayController.LoadPlayerTuck 0");
        Assert.False(ui.PanelPrepare.HelpFirstTime.activeSelf);
        Jump();
        Assert.False(ui.HelpTuckFirstTime.activeSelf);
    }

    [Fact]
    public void ThePoseToolLogsTheRigsPoseAsTrickDataAndPutsItBackToRest()
    {
        PlayMap(0);
        Stickman rig = Find<PoseGenerator>().stickman;
        // Two joints are turned to known angles so their places in the logged pose can be checked:
        // index 1 holds ArmRU's z angle and index 9 holds LegLL's, out of 11 values.
        rig.ArmRU.transform.localEulerAngles = new Vector3(0f, 0f, 30f);
        rig.LegLL.transform.localEulerAngles = new Vector3(0f, 0f, 300f);
        Run("tap PoseGenerator.GeneratePose");

        // The pose is the last Output line starting with {"id". Its jointPose is a colon-separated
        // list parsed with the invariant culture, so a decimal point is read the same in every
        // locale.
        JSONNode pose = JSON.Parse(Output.Split('\n').Last(line => line.StartsWith("{\"id\"")));
        float[] angles = pose["jointPose"].Value.Split(':').Select(a => float.Parse(a, CultureInfo.InvariantCulture)).ToArray();
        Assert.Equal(11, angles.Length);
        Assert.Equal(30f, angles[1], 3);
        Assert.Equal(300f, angles[9], 3);
        Assert.Equal("0", pose["isBackWards"].Value);
        // After logging, the tool sets the turned joints back to 0.
        Assert.Equal(0f, rig.ArmRU.transform.localEulerAngles.z);
        Assert.Equal(0f, rig.LegLL.transform.localEulerAngles.z);
    }
}

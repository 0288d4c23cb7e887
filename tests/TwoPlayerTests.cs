/*
 * Plays two-player mode: the set-up menu, a timed match, and the choice of stage between the two
 * players. PlayMap2P opens the two-player map list from the menu and selects map 0. Game2P reads
 * the running two-player controller, whose pController holds player 1 at index 0 and player 2 at
 * index 1.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class TwoPlayerTests : GameTest
{
    static GameplayController2P Game2P
    {
        get { return GameplayController2P.instance; }
    }

    static void PlayMap2P()
    {
        Start();
        Run("tap MapUI.ShowMapUI2P", "tap MapItem#0.SelectMap", "wait 1");
    }

    [Fact]
    public void TheSetUpStepsThroughOwnedCharactersTricksAndDurationsAndTakesTheNames()
    {
        PlayMap2P();
        MenuSelect2PUI menu = Find<MenuSelect2PUI>();
        Assert.Equal(new[] { "Player 1", "Simple Stickman", "Frontflip", "01:00" }, new[] { menu.lbP1Name.text, menu.lbP1Stickname.text, menu.lbP1TuckName.text, menu.lbTime.text });

        // Stickman choices cycle through owned ids only (0, 1 and 3), so two taps reach 3 and a
        // third wraps to 0. Tricks cycle through 0 and 1 the same way.
        Run("tap MenuSelect2PUI.ChangeP1Stickman", "tap MenuSelect2PUI.ChangeP1Stickman");
        Assert.Equal(3, Game2P.pController[0].currentStickID);
        Assert.Equal(new[] { "Female Stickman", "female" }, new[] { menu.lbP1Stickname.text, menu.sprIconP1.spriteName });
        Run("tap MenuSelect2PUI.ChangeP1Stickman");
        Assert.Equal(0, Game2P.pController[0].currentStickID);
        Run("tap MenuSelect2PUI.ChangeP2Tuck");
        Assert.Equal("Frontflip Pike", menu.lbP2TuckName.text);
        Run("tap MenuSelect2PUI.ChangeP2Tuck");
        Assert.Equal(0, Game2P.pController[1].currentTuckID);
        // Duration starts at 60 s. Two taps give 30 and a third gives 45, which the timer shows
        // once play starts.
        Run("tap MenuSelect2PUI.ChangeDuration", "tap MenuSelect2PUI.ChangeDuration");
        Assert.Equal(30, Game2P.duration);
        Run("tap MenuSelect2PUI.ChangeDuration");
        Assert.Equal("00:45", menu.lbTime.text);
        // The typed name reaches the controller through the field's change handler.
        Run("type MenuSelect2PUI.lbP1Name Ann", "tap MenuSelect2PUI.OnChangeP1NameField");
        Assert.Equal("Ann", Game2P.pController[0].stickName);

        Run("tap MenuSelect2PUI.Play2P");
        // Play puts player 1 on stage 0 and player 2 on stage 1, both in the START state.
        Assert.Equal(new[] { 0, 1 }, Game2P.pController.Select(p => p.CurrentStage));
        Assert.True(Game2P.pController.All(p => p.ControlStickman.stickState == StickmanState.START));
        Assert.Equal(new[] { "Ann", "45" }, new[] { Game2P.ingameUI.UI2P.lbP1Name.text, Game2P.ingameUI.UI2P.lbTimeRun.text });
        Assert.Equal(0, Engine.ErrorCount);
    }

    [Fact]
    public void AMatchJudgesEachEntryRespawnsAtAFreeStageAndPaysWhenTheClockEnds()
    {
        PlayMap2P();
        Run("tap MenuSelect2PUI.ChangeDuration", "tap MenuSelect2PUI.ChangeDuration", "tap MenuSelect2PUI.Play2P");
        PlayerController p1 = Game2P.pController[0];
        UIPlaying2P playing = Game2P.ingameUI.UI2P;
        // A notice within the first three seconds leaves the tutorial's own hiding in place.
        Run("tap UIPlaying2P.ShowNotiFail");
        // Two press-and-release cycles with timed waits carry player 1 through a judged entry,
        // after which the result panel shows the flips and an entry score of 1.0.
        Run("tap PlayerController#0.OnPressDownScreen", "wait 0.5", "tap PlayerController#0.OnPressUpScreen", "wait 1",
            "tap PlayerController#0.OnPressDownScreen", "wait 1", "tap PlayerController#0.OnPressUpScreen", "wait 7");
        Assert.False(playing.Tutorial.activeSelf);
        Assert.True(playing.ResultOK.activeSelf);
        Assert.Equal(p1.FlipCount.ToString("0.0"), playing.lbFlips.text);
        Assert.Equal("1.0", playing.lbEntry.text);

        Run("wait 1");
        // After the result, player 1 respawns on stage 2, the first one not in use. The clock
        // keeps running, and two seconds lower the label by 2.
        Assert.Equal(2, p1.CurrentStage);
        Assert.Equal(Game2P.currentMap.PlayerSpawnPos[2].position, p1.ControlStickman.transform.position);
        int left = int.Parse(playing.lbTimeRun.text);
        Run("wait 2");
        Assert.Equal(left - 2, int.Parse(playing.lbTimeRun.text));

        Run("wait 18");
        UIDoneJump2P results = Game2P.ingameUI.DoneJump2P;
        Assert.True(results.gameObject.activeSelf);
        // When the 30 s clock ends, the results show and the payout is (flips + 1) × 0.3, rounded.
        // For example, 5 flips give 1.8, which rounds to 2, leaving 102 coins.
        Assert.Equal(p1.FlipCount.ToString(), results.lbP1Flips.text);
        Assert.Equal(100 + Mathf.RoundToInt((p1.FlipCount + 1f) * 0.3f), Data.PlayerCoin);

        Run("tap UIDoneJump2P.Play1PMode", "wait 1");
        Assert.Equal("1P", Find<MapUI>().LabelMode.text);
        Assert.Equal(0, Engine.ErrorCount);
    }

    [Fact]
    public void StagesWrapIntoRoundsAndTheNextStageIsTheFirstFreeOne()
    {
        PlayMap2P();
        Run("tap MenuSelect2PUI.Play2P");
        PlayerController p1 = Game2P.pController[0];
        PlayerController p2 = Game2P.pController[1];
        // The next stage is the lowest of 0–2 that neither player holds. With stages 0 and 1 taken
        // it is 2, with 0 and 2 it is 1, and with both players on 2 it is 0.
        Assert.Equal(2, Game2P.DecideNextStage());
        p2.CurrentStage = 2;
        Assert.Equal(1, Game2P.DecideNextStage());
        p1.CurrentStage = 2;
        Assert.Equal(0, Game2P.DecideNextStage());

        // From stage 2 an increase wraps to stage 0 of round 1 and counts one jump.
        p1.IncreaseLevelProgress();
        Assert.Equal(new[] { 0, 1, 1 }, new[] { p1.CurrentStage, p1.CurrentLevel, p1.JumpCount });
    }
}

/*
 * Checks Data's rule tables directly, without going through the menu: unlock lists, catalogue
 * prices and names, and how goals compute their amount, reward, description and progress. Each
 * test calls Start first. The goal-progress theory writes PlayerPrefs before Start, so the loaded
 * goal has the given character and trick.
 */
using UnityEngine;
using Xunit;

public class RuleTests : GameTest
{
    [Fact]
    public void UnlockListsKeepTheirOrderTakeNoDuplicateAndReadBackEmpty()
    {
        Start();
        // Unlocks append in call order and skip an id already present. 1 is already owned, so the
        // tricks read 0, 1, 5, 3.
        Data.UnlockTuck(5);
        Data.UnlockTuck(1);
        Data.UnlockTuck(3);
        Assert.Equal(new[] { 0, 1, 5, 3 }, Data.UnlockedTuckID);
        Data.UnlockStickman(3);
        Assert.Equal(new[] { 0, 1, 3 }, Data.UnlockedStickmanID);

        // An empty stored list reads back empty and owns no map, and the next unlock starts a
        // one-item list.
        Data.UnlockedMapID = new int[0];
        Assert.Empty(Data.UnlockedMapID);
        Assert.False(Data.CheckHasMap(0));
        Data.UnlockMap(7);
        Assert.Equal(new[] { 7 }, Data.UnlockedMapID);
    }

    [Fact]
    public void KnownIdsHaveTheirPricesAndNamesAndUnknownOnesNone()
    {
        Start();
        Assert.Equal(new long[] { 5000, 6000, 500 }, new[] { Data.GetTuckPrice(21), Data.GetMapPrice(9), Data.GetStickmanPrice(2) });
        // Ids past the catalogue or below 0 give a price of 0.
        Assert.Equal(new long[] { 0, 0, 0 }, new[] { Data.GetTuckPrice(22), Data.GetMapPrice(10), Data.GetStickmanPrice(-1) });
        Assert.Equal(new[] { "Bomb", "THE LAKESHORE", "Student Stickman" }, new[] { Data.GetTuckName(13), Data.GetMapName(9), Data.GetStickmanName(11) });
        Assert.Equal(string.Empty, Data.GetTuckName(22) + Data.GetTuckDesc(-1) + Data.GetMapName(10) + Data.GetStickmanName(12) + Data.GetStickmanDesc(3));
        Assert.True(Data.GetMapIs2P(5));
        Assert.False(Data.GetMapIs2P(2));
        Assert.False(Data.GetMapIs2P(99));
        Assert.Null(Data.LoadPlayerTuck(99));
    }

    [Theory]
    [InlineData(GoalType.JumpCount, -1, -1, 2, true, 7, 0, "Make 7 successful jumps")]
    [InlineData(GoalType.FlipCount, 2, -1, 3, true, 10, 50, "Make 10 flips with Zombie Stickman in one jump")]
    [InlineData(GoalType.FlipCount, -1, 4, 1, false, 8, 50, "Make 8 flips with Backflip")]
    [InlineData(GoalType.JumpCount, 1, 4, 0, false, 5, 50, "Make 5 successful jumps with Fat Stickman and Backflip")]
    public void AGoalsAmountRewardAndDescriptionFollowItsKind(GoalType type, int charid, int tuckid, int level, bool inOneJump, int amount, int reward, string description)
    {
        Start();
        Goal goal = new Goal(type, charid, tuckid, level, inOneJump);

        Assert.Equal(amount, goal.Amount);
        Assert.Equal(reward, goal.Reward);
        Assert.Equal(description, goal.Description);
        // Completion is reached at the amount but not one below it. Building a Goal also stores
        // its level as PlayerGoalLevel.
        Assert.False(goal.CheckForComplete(amount - 1));
        Assert.True(goal.CheckForComplete(amount));
        Assert.Equal(level, Data.PlayerGoalLevel);
    }

    [Theory]
    [InlineData(-1, -1, new[] { 1, 1, 1 })]
    [InlineData(-1, 4, new[] { 1, 0, 1 })]
    [InlineData(2, -1, new[] { 1, 1, 0 })]
    [InlineData(2, 4, new[] { 1, 0, 0 })]
    public void GoalProgressCountsOnlyMatchingJumpsWithMinusOneForAny(int charid, int tuckid, int[] counted)
    {
        PlayerPrefs.SetInt("PlayerGoalLevel", 0);
        PlayerPrefs.SetInt("PlayerGoalCharacter", charid);
        PlayerPrefs.SetInt("PlayerGoalTrick", tuckid);
        Start();
        // Jumps as (character, trick) are (2,4), (2,5) and (3,4). A -1 in the goal matches any
        // value, so a goal for character 2 and trick 4 counts only the first.
        int[,] jumps = { { 2, 4 }, { 2, 5 }, { 3, 4 } };
        for (int i = 0; i < counted.Length; i++)
        {
            int before = Data.PlayerGoalProgress;
            Data.AddGoalProgress(1, jumps[i, 0], jumps[i, 1]);
            Assert.Equal(counted[i], Data.PlayerGoalProgress - before);
        }
    }
}

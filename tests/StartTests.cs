using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class StartTests : GameTest
{
    [Fact]
    public void FirstStartSeedsTheSaveAndLoadsTheLists()
    {
        Engine.RegisterScene("MenuGame", () =>
        {
            new GameObject("GameConfig").AddComponent<GameConfig>();
            new GameObject("GameData").AddComponent<GameData>();
        });
        SceneManager.LoadScene("MenuGame");
        Engine.Frame();

        GameData data = GameData.instance;
        Assert.Equal(100, data.PlayerCoin);
        Assert.Equal(new[] { 0, 1, 2 }, data.UnlockedMapID);
        Assert.Equal(new[] { 0, 1, 3 }, data.UnlockedStickmanID);
        Assert.Equal(new[] { 0, 1 }, data.UnlockedTuckID);
        Assert.Equal(new[] { 22, 10, 12 }, new[] { data.listTuck.Count, data.listMap.Count, data.listStickman.Count });
        Assert.StartsWith("Make 5 successful jumps", data.CurrentPlayerGoal.Description);
        Assert.Equal(0, Engine.ErrorCount);
    }
}

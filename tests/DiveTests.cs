using UnityEngine;
using Xunit;

public class DiveTests : GameTest
{
    static GameplayController Game
    {
        get { return GameplayController.instance; }
    }

    static void Jump()
    {
        Run("tap GameplayController.OnPressDownScreen", "wait 0.5", "tap GameplayController.OnPressUpScreen");
    }

    static string Judged()
    {
        GameObject text = Game.IngameUI.TextDoneJump;
        return text.activeSelf ? text.transform.GetChild(1).GetComponent<UILabel>().text : null;
    }

    [Fact]
    public void ATuckedDiveIsJudgedCountsItsFlipsAndStandsAtTheNextStage()
    {
        PlayMap(0);
        Jump();
        Run("wait 1", "tap GameplayController.OnPressDownScreen", "wait 1", "tap GameplayController.OnPressUpScreen", "wait 8");

        Assert.Contains(Judged(), new[] { "OK!", "GOOD!", "COOL!", "AWESOME!", "AMAZING!", "PERFECT!", "UNBELIEVABLE!", "RIGHT ON!" });
        Assert.True(Game.FlipCount > 0);
        Assert.Equal(1, Game.JumpCount);
        Assert.Equal(1, Game.CurrentStage);
        Run("wait 3");
        Assert.Equal(StickmanState.IDLE, Game.ControlStickman.stickState);
        Assert.Equal(Game.currentMap.PlayerSpawnPos[1].position, Game.ControlStickman.transform.position);
        Assert.Equal(0, Engine.ErrorCount);
    }

    [Fact]
    public void ADiveWithoutATuckFailsAndCountsNoFlips()
    {
        PlayMap(0);
        Jump();
        Run("wait 10");

        Assert.Equal("YOU DID NOT TUCK!", Judged());
        Assert.Equal(0f, Game.FlipCount);
        Assert.Equal(0, Engine.ErrorCount);
    }

    [Fact]
    public void TheCameraGoesToTheStageThenFollowsTheDiver()
    {
        PlayMap(0);
        Run("wait 1");
        Transform camera = Game.camera.transform;
        Vector3 lookAt = Game.currentMap.CameraLookAt[0];
        Assert.Equal(new Vector3(lookAt.x, lookAt.y, -10f), camera.position);
        Assert.Equal(lookAt.z, camera.GetChild(0).GetComponent<Camera>().orthographicSize);

        Jump();
        Run("wait 6");
        Assert.True(Game.camera.IsFollowTarget);
        Transform diver = Game.ControlStickman.Body.transform;
        Assert.True(diver.position.x > lookAt.x + 30f);
        Assert.InRange(camera.position.x, diver.position.x - 25f, diver.position.x + 25f);
    }

    [Fact]
    public void ACoinOnThePathIsCollectedAndDisappears()
    {
        PlayMap(0);
        Jump();
        Run("wait 1");
        Rigidbody body = Game.ControlStickman.Body.RBody;
        FlyingCoin coin = Object.Instantiate(Game.FlyingCoinPrefab, body.transform.position + body.velocity * 0.2f, Quaternion.identity);
        Run("wait 0.5");

        Assert.Equal(1, Game.CoinsCollected);
        Assert.True(coin == null);
    }

    [Fact]
    public void TheBikeDrivesOffTheCrateOpensAndBothComeBackOnTheNextStand()
    {
        PlayMap(2);
        MotorBike bike = Find<MotorBike>();
        Vector3 parked = bike.transform.position;
        Jump();
        Run("wait 2");
        Assert.True(bike.transform.position.x < parked.x - 5f);
        Assert.False(bike.GetComponent<AudioSource>().mute);

        Run("wait 8");
        CrateUI crate = Game.IngameUI.CrateUI;
        Assert.True(crate.gameObject.activeSelf);
        int coins = int.Parse(crate.labelNumCoin.text.Substring(2));
        Assert.InRange(coins, 10, 20);
        long before = Data.PlayerCoin;
        Run("tap CrateUI.Hide");
        Assert.Equal(before + coins, Data.PlayerCoin);

        Run("tap GameplayController.LoadPlayerTuck 0");
        Assert.Equal(parked, bike.transform.position);
        Assert.True(bike.GetComponent<AudioSource>().mute);
        Assert.Equal(0, Engine.ErrorCount);
    }

    [Fact]
    public void TheChairIsKnockedOverTheBoosterPushesAndTheChairComesBack()
    {
        PlayMap(1);
        Chair chair = Find<Chair>();
        Vector3 placed = chair.transform.position;
        Jump();
        Run("wait 1");
        Assert.False(chair.GetComponent<Rigidbody>().isKinematic);
        Assert.NotEqual(placed, chair.transform.position);

        Rigidbody body = Game.ControlStickman.Body.RBody;
        Find<BoosterJump>().transform.position = body.transform.position + body.velocity * 0.1f;
        Vector3 before = body.velocity;
        Run("wait 0.5");
        Assert.True(body.velocity.y > before.y + 20f);

        Run("tap GameplayController.LoadPlayerTuck 0");
        Assert.Equal(placed, chair.transform.position);
        Assert.True(chair.GetComponent<Rigidbody>().isKinematic);
        Assert.Equal(0, Engine.ErrorCount);
    }

    [Fact]
    public void ASwingingPropStillSwingsFromTheFourthRoundOn()
    {
        PlayMap(0);
        Game.CurrentLevel = 3;
        Run("tap GameplayController.StartNewGame", "wait 0.5");
        Transform swing = Find<ITweenRotatePingpong>().transform;
        float angle = swing.eulerAngles.z;
        Run("wait 0.5");

        Assert.NotEqual(angle, swing.eulerAngles.z);
        Assert.Equal(0, Engine.ErrorCount);
    }
}

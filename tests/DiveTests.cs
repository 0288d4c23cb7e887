/*
 * Plays the game end to end through GameTest's typed commands. Each test picks a map from the
 * menu, then presses, waits or steps single frames, and checks what the game shows: the judged
 * word, flip and jump counts, stage, camera, props, coins and the error count. Game time passes
 * only through "wait" and Engine.Frame. Physics, tweens and scenes come from the stubs.
 */
using UnityEngine;
using Xunit;

public class DiveTests : GameTest
{
    [Fact]
    public void ATuckedDiveIsJudgedCountsItsFlipsAndStandsAtTheNextStage()
    {
        PlayMap(0);
        TuckedDive();

        // Any of these praise words passes; a failed entry, such as one judged "YOU DID NOT
        // TUCK!", does not.
        Assert.Contains(Judged(), new[] { "OK!", "GOOD!", "COOL!", "AWESOME!", "AMAZING!", "PERFECT!", "UNBELIEVABLE!", "RIGHT ON!" });
        Assert.True(Game.FlipCount > 0);
        Assert.Equal(1, Game.JumpCount);
        // A good entry from stage 0 moves the game to stage 1, and after three more seconds the
        // diver stands idle exactly on that stage's spawn point.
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
        // Ten seconds is enough for the untucked jump to reach the water and be judged.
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
        // CameraLookAt packs the view: x and y place the camera at depth -10, and z is the
        // orthographic size of the camera on its first child.
        Assert.Equal(new Vector3(lookAt.x, lookAt.y, -10f), camera.position);
        Assert.Equal(lookAt.z, camera.GetChild(0).GetComponent<Camera>().orthographicSize);

        Jump();
        Run("wait 6");
        Assert.True(Game.camera.IsFollowTarget);
        Transform diver = Game.ControlStickman.Body.transform;
        // Six seconds after the jump the diver is more than 30 units past the stage, and the
        // camera still keeps within 25 units of him.
        Assert.True(diver.position.x > lookAt.x + 30f);
        Assert.InRange(camera.position.x, diver.position.x - 25f, diver.position.x + 25f);

        // Left behind the camera, the diver is caught up with steadily, frame after frame.
        camera.position += new Vector3(diver.position.x - camera.position.x + camera.GetComponent<Camera>().orthographicSize, 0f, 0f);
        float[] xs = new float[4];
        for (int i = 0; i < xs.Length; i++)
        {
            Engine.Frame();
            xs[i] = camera.position.x;
        }
        // Each frame the camera x is strictly smaller than the frame before, so it moves back
        // toward the diver rather than jumping there at once.
        Assert.True(xs[0] > xs[1] && xs[1] > xs[2] && xs[2] > xs[3]);
    }

    // The flips are the turns that the body made before the entry, whatever the frame rate: here
    // each frame runs twice the game time.
    [Fact]
    public void TheFlipsCountedAreTheTurnsMadeAtAnyFrameRate()
    {
        PlayMap(0);
        Time.timeScale = 2f;
        Transform body = Game.ControlStickman.Body.transform;
        Run("tap GameplayController.OnPressDownScreen", "wait 0.25", "tap GameplayController.OnPressUpScreen");
        float turned = 0f;
        // The loop stops when the first flips are counted, or after 600 frames so that a dive that
        // is never judged cannot hang the test.
        for (int frame = 0; Game.FlipCount == 0f && frame < 600; frame++)
        {
            // The tuck is held from frame 30 to frame 60, which is 60 game frames at double speed.
            if (frame == 30)
            {
                Run("tap GameplayController.OnPressDownScreen");
            }
            else if (frame == 60)
            {
                Run("tap GameplayController.OnPressUpScreen");
            }
            float z = body.eulerAngles.z;
            Engine.Frame();
            // The change is wrapped into [-180, 180) so crossing 0 degrees counts as a small step.
            // Example: z going from 350 to 10 gives -340, then (200 % 360) - 180 = 20. Adding 540
            // keeps the operand positive, because a change is always above -360.
            turned += (body.eulerAngles.z - z + 540f) % 360f - 180f;
        }

        float turns = Mathf.Abs(turned) / 360f;
        // FlipCount may fall short of the measured turns by up to half a turn, but never exceeds
        // them.
        Assert.InRange(Game.FlipCount, turns - 0.5f, turns);
    }

    // A target more than half a turn away is reached by way of a nearer one.
    [Fact]
    public void AJointMoreThanHalfATurnFromItsTargetGetsThereInTwoSteps()
    {
        PlayMap(0);
        StickmanPart arm = Game.ControlStickman.ArmRU;
        arm.transform.localEulerAngles = new Vector3(0f, 0f, 170f);
        arm.SetSpring(5000f, 250f, 260f);
        // 260 is -100 in angle's range, 270 degrees from the current 170. The first target set is
        // -10, and after 0.3 seconds of play the target becomes -100.
        Assert.Equal(-10f, arm.HingeJoint.spring.targetPosition);
        Run("wait 0.3");
        Assert.Equal(-100f, arm.HingeJoint.spring.targetPosition);
    }

    [Fact]
    public void ACoinOnThePathIsCollectedAndDisappears()
    {
        PlayMap(0);
        Jump();
        Run("wait 1");
        Rigidbody body = Game.ControlStickman.Body.RBody;
        // The coin is put where the body will be 0.2 seconds later if its velocity holds, so the
        // dive passes through it.
        FlyingCoin coin = Object.Instantiate(Game.FlyingCoinPrefab, body.transform.position + body.velocity * 0.2f, Quaternion.identity);
        Run("wait 0.5");

        Assert.Equal(1, Game.CoinsCollected);
        // The destroyed coin compares equal to null through UnityEngine.Object's equality.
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
        // The crate has fallen to about y = -50 two seconds after the jump.
        Assert.InRange(Find<WoodenBox>().transform.position.y, -51f, -49f);
        Assert.True(bike.transform.position.x < parked.x - 5f);
        Assert.False(bike.GetComponent<AudioSource>().mute);

        Run("wait 8");
        CrateUI crate = Game.IngameUI.CrateUI;
        Assert.True(crate.gameObject.activeSelf);
        // The coin count is read from the label after its first two characters, and the crate
        // holds 10 to 20 coins.
        int coins = int.Parse(crate.labelNumCoin.text.Substring(2));
        Assert.InRange(coins, 10, 20);
        long before = Data.PlayerCoin;
        Run("tap CrateUI.ViewClipDouble");
        // The double option credits twice the shown count, for example 30 for a crate of 15, and
        // closes the crate.
        Assert.Equal(before + 2 * coins, Data.PlayerCoin);
        Assert.False(crate.gameObject.activeSelf);

        // Loading the tuck player again puts the props back for the next stand: the bike parked
        // and muted again.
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
        // The booster is put 0.1 seconds ahead on the body's path, so the body runs into it.
        Find<BoosterJump>().transform.position = body.transform.position + body.velocity * 0.1f;
        Vector3 before = body.velocity;
        Run("wait 0.5");
        // Passing the booster raises the upward velocity by more than 20.
        Assert.True(body.velocity.y > before.y + 20f);

        Run("tap GameplayController.LoadPlayerTuck 0");
        Assert.Equal(placed, chair.transform.position);
        Assert.True(chair.GetComponent<Rigidbody>().isKinematic);
        Assert.Equal(0, Engine.ErrorCount);
    }

    [Fact]
    public void CloudsAreScatteredAndASwingingPropSwingsMoreEachRoundFromTheFourthOn()
    {
        PlayMap(0);
        Transform clouds = Find<CloudGene>().transform;
        Assert.NotEqual(clouds.GetChild(0).localPosition, clouds.GetChild(1).localPosition);
        // Level 3 is the fourth round. The swing then starts at -2 * 4 degrees, read as 352 and
        // checked to three decimals.
        Game.CurrentLevel = 3;
        Run("tap GameplayController.StartNewGame");
        Transform swing = Find<ITweenRotatePingpong>().transform;
        Assert.Equal(360f - 2f * 4, swing.eulerAngles.z, 3);
        Run("wait 0.5");
        float angle = swing.eulerAngles.z;
        Run("wait 0.5");

        // The angle keeps changing between the two half-second waits, so the prop is swinging.
        Assert.NotEqual(angle, swing.eulerAngles.z);
        Assert.Equal(0, Engine.ErrorCount);
    }

    // The entry is judged by the first part in the water and the body's tilt (right.y = sin of
    // its z angle).
    [Theory]
    [InlineData(0f, "Head", false, false, -3)]
    [InlineData(-72f, "Head", true, false, -5)]
    [InlineData(72f, "FootL", true, false, -4)]
    [InlineData(45f, "ArmRL", true, false, 7)]
    [InlineData(37f, "Head", true, false, 1)]
    [InlineData(30f, "Head", true, false, 2)]
    [InlineData(24f, "Head", true, false, 3)]
    [InlineData(-18f, "LegLL", true, false, 4)]
    [InlineData(12f, "Head", true, false, 5)]
    [InlineData(5f, "FootR", true, false, 6)]
    [InlineData(0f, "Body", true, true, -6)]
    [InlineData(50f, "Body", true, false, -4)]
    [InlineData(-50f, "Body", true, false, -5)]
    [InlineData(0f, "LegRU", true, false, 0)]
    public void TheEntryIsJudgedByTheFirstPartInTheWaterAndTheTilt(float angle, string firstPart, bool tucked, bool stillTucking, int result)
    {
        PlayMap(0);
        Stickman diver = Game.ControlStickman;
        // With tucked and not stillTucking the diver goes through TUCKING into FLYING. With
        // stillTucking he stays in TUCKING. With neither he goes straight to FLYING.
        if (tucked)
        {
            diver.ChangeState(StickmanState.TUCKING);
        }
        if (!stillTucking)
        {
            diver.ChangeState(StickmanState.FLYING);
        }
        diver.Body.transform.rotation = Quaternion.Euler(0f, 0f, angle);
        diver.FirstPartHitWater = firstPart;
        // One frame lets the game see the new tilt before the entry is judged.
        Engine.Frame();

        float cone = Game.ConePlace.position.x;
        Assert.Equal(result, diver.CheckWin(cone));
        // A diver that was hit gives -2 whatever the entry was.
        diver.IsHit = true;
        Assert.Equal(-2, diver.CheckWin(cone));
        // A cone 1 unit left of the body gives -1, even with IsHit still set.
        Assert.Equal(-1, diver.CheckWin(diver.Body.transform.position.x - 1f));
    }
}

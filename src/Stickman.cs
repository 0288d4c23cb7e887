/*
 * Drives a twelve-part jointed stickman through one jump and grades the result. ChangeState moves
 * it between FREE (feet fixed to an anchor), PREPARE (kinematic crouch with a swinging aim arrow),
 * FLYING (impulse launch), TUCKING (stiff tuck pose) and DONEJUMP (water pose). Update and
 * FixedUpdate both branch on that state. Update sets joint spring targets from the body's
 * orientation and counts half-turns. FixedUpdate spins the body with torque scaled by the current
 * tuck and ends a stalled jump. Scoring starts when OnWaterCount is first set to 1, which calls
 * CheckEndGame; that asks CheckWin for a result code and reports it to the one-player or
 * two-player controller picked by loadType.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// All twelve part references must be assigned before Awake runs, since Awake, ZeroVelocity,
/// SetBodyKinematic and the pose methods dereference each one without checks.
/// </summary>
public class Stickman : MonoBehaviour
{
    /// <summary>
    /// Read only on the two-player paths, for the flip counter, jump statistics, stage choice and
    /// respawn.
    /// </summary>
    public PlayerController controller;

    /// <summary>
    /// Passed to AddGoalProgress on a one-player win so goal progress is credited for this
    /// stickman.
    /// </summary>
    public int stickid;
    public int difficulty;

    public StickmanPart Body;
    public StickmanPart Head;
    public StickmanPart ArmRU;
    public StickmanPart ArmRL;
    public StickmanPart ArmLU;
    public StickmanPart ArmLL;
    public StickmanPart LegRU;
    public StickmanPart LegRL;
    public StickmanPart FootR;
    public StickmanPart LegLU;
    public StickmanPart LegLL;
    public StickmanPart FootL;

    /// <summary>
    /// The direction from arrowStart to arrowEnd is measured against world up in StartForceJump;
    /// arrowStart is shown only while in PREPARE.
    /// </summary>
    public Transform arrowStart;
    public Transform arrowEnd;

    public int mass = 5;
    /// <summary>
    /// Converted in Awake to accelerationScale = 1 + (acceleration - 5) / 10. The default 5 gives
    /// 1.0, 10 gives 1.5 and 0 gives 0.5.
    /// </summary>
    public int acceleration = 5;

    /// <summary>
    /// Base values that SpringForce and DamperForce jitter on every read.
    /// </summary>
    private float partSpring = 5000.0F;
    private float partDamper = 250.0f;
    private float _jumpForce = 450.0F;

    private float accelerationScale = 1.0f;

    /// <summary>
    /// Compared by GameObject name in CheckWin against the head, lower arms, lower legs and feet to
    /// decide whether the entry is graded by angle.
    /// </summary>
    public string FirstPartHitWater = string.Empty;

    /// <summary>
    /// Forwarded to every one-player result sound in CheckEndGame.
    /// </summary>
    public float pitch = 1f;

    /// <summary>
    /// RemoveHolding reparents this joint's GameObject under the stickman and then destroys only
    /// the joint component, so the held object stays in the scene.
    /// </summary>
    public FixedJoint ItemHolding;

    /// <summary>
    /// Recomputed every Update from the body's axes and read both by the FLYING pose choice and by
    /// CheckWin's fallback flop tests.
    /// </summary>
    private bool headDown;
    private bool bellyDown;
    private bool backDown;


    private int _onwatercount;

    public StickmanState stickState { get; set; }

    public int Trick { get; set; }

    public Transform TransformToFollow
    {
        get
        {
            return Body.transform;
        }
    }

    /// <summary>
    /// Set on entering TUCKING and cleared on FREE. If it is still false when the jump is scored,
    /// CheckWin returns -3.
    /// </summary>
    private bool IsTuckPressed { get; set; }

    /// <summary>
    /// Cleared on entering FREE. When true at scoring time, CheckWin returns -2, which outranks
    /// every check except overshooting the cone.
    /// </summary>
    public bool IsHit { get; set; }

    /// <summary>
    /// The setter acts only on specific counts, so the plain assignment of 0 in FREE neither scores
    /// nor ends the jump; it only re-arms the trigger at 1.
    /// </summary>
    public int OnWaterCount
    {
        get { return _onwatercount; }
        set
        {
            _onwatercount = value;
            // Scoring runs only when the count equals exactly 1. Because FREE resets the count to
            // 0, this fires once per jump; a caller that skips over 1 would never score.
            if (_onwatercount == 1)
            {
                CheckEndGame();
            }

            // Every set at 12 or above requests DONEJUMP. After the first one, ChangeState ignores
            // the repeats because the state is unchanged.
            if (_onwatercount >= 12)
            {
                ChangeState(StickmanState.DONEJUMP);
            }
        }
    }

    /// <summary>
    /// Accumulated body spin in degrees since the last counted half-turn; Update integrates it and
    /// resets it.
    /// </summary>
    private float body_rotation;

    /// <summary>
    /// Each read returns a new value within partSpring ± 5% (4750 to 5250 with the default), so
    /// every SetSpring call gets a slightly different stiffness. The setter body is empty.
    /// </summary>
    public float SpringForce { get { return partSpring + UnityEngine.Random.Range(-partSpring * 0.05f, partSpring * 0.05f); } private set { } }
    /// <summary>
    /// Each read returns partDamper ± 10%, which is 225 to 275 with the default.
    /// </summary>
    public float DamperForce { get { return partDamper + UnityEngine.Random.Range(-partDamper * 0.1f, partDamper * 0.1f); } }

    /// <summary>
    /// Its id picks the rising-phase pose in Update. Its rotSpeedMultiply and rotSide drive the
    /// torque in FixedUpdate, isBackWards chooses the pose orientation, and jointPose gives the
    /// tuck angles. It has to be assigned before the stickman enters FREE, PREPARE, FLYING or
    /// TUCKING.
    /// </summary>
    public StickmanTuckData currentTuck { get; set; }

    /// <summary>
    /// Cached once in Awake, so a load type change after that has no effect on this instance.
    /// </summary>
    private LoadType loadType;
    /// <summary>
    /// Links every part back to this controller so parts can report to it, then starts in DONEJUMP.
    /// FixedUpdate does nothing in that state, and the pose logic in Update stays idle until
    /// ChangeState moves on.
    /// </summary>
    void Awake()
    {
        Body.Stickman = this;
        Head.Stickman = this;
        ArmRU.Stickman = this;
        ArmRL.Stickman = this;
        ArmLU.Stickman = this;
        ArmLL.Stickman = this;
        LegLU.Stickman = this;
        LegLL.Stickman = this;
        FootL.Stickman = this;
        LegRU.Stickman = this;
        LegRL.Stickman = this;
        FootR.Stickman = this;

        Head.gameObject.AddComponent<StickmanHeadFloat>();
        stickState = StickmanState.DONEJUMP;

        // Integer subtraction happens first and the division by 10.0 is then done in floating
        // point. For example, acceleration 7 gives (7 - 5) / 10.0 = 0.2, so the scale is 1.2.
        accelerationScale = 1.0f + ((acceleration - 5) / 10.0f);

        loadType = GameData.instance.LoadType;

        SetGetHit();

        IsPreparePushing = false;

        EnableSoundHit = false;
    }

    /// <summary>
    /// Stays false until 0.25 s after entering FLYING, when the delayed DoEnableSoundHit call sets
    /// it.
    /// </summary>
    public bool EnableSoundHit;

    void Start()
    {
    }

    /// <summary>
    /// Only the torso, head, upper arms and upper legs are marked as able to register a hit; lower
    /// arms, lower legs and feet are not.
    /// </summary>
    void SetGetHit()
    {
        Body.CanGetHit = true;
        Head.CanGetHit = true;
        ArmRU.CanGetHit = true;
        ArmLU.CanGetHit = true;
        LegRU.CanGetHit = true;
        LegLU.CanGetHit = true;

        LegRL.CanGetHit = false;
        LegLL.CanGetHit = false;
        ArmRL.CanGetHit = false;
        ArmLL.CanGetHit = false;
        FootL.CanGetHit = false;
        FootR.CanGetHit = false;
    }

    private float tempFlip;
    void Update()
    {
        // Integrates the z angular velocity (rad/s) into degrees. For example, a steady 2π rad/s
        // is 360°/s, which passes 180° after about 0.5 s and so adds one full flip per second.
        body_rotation += Body.RBody.angularVelocity.z * Mathf.Rad2Deg * Time.deltaTime;
        // Using the absolute value means spinning in either direction counts. The reset to 0 drops
        // any overshoot past 180°.
        if (Mathf.Abs(body_rotation) > 180)
        {
            // In one-player mode the flips are kept locally in tempFlip; in two-player mode they
            // go to the controller's tempFlips, which CheckEndGame adds to FlipCount on a win.
            if (loadType == LoadType.OnePlayer)
            {
                tempFlip += 0.5f;
            }
            else if (loadType == LoadType.TwoPlayers)
            {
                controller.tempFlips += 0.5f;
            }

            body_rotation = 0f;

        }
        if (Input.GetKey(KeyCode.Space))
        {
            Debug.Log("Head: " + Head.HingeJoint.angle);
            Debug.Log("ArmLU: " + ArmLU.HingeJoint.angle);
            Debug.Log("ArmLL: " + ArmLL.HingeJoint.angle);
            Debug.Log("ArmRU: " + ArmRU.HingeJoint.angle);
            Debug.Log("ArmRL: " + ArmRL.HingeJoint.angle);
            Debug.Log("LegLU: " + LegLU.HingeJoint.angle);
            Debug.Log("LegLL: " + LegLL.HingeJoint.angle);
            Debug.Log("LegRU: " + LegRU.HingeJoint.angle);
            Debug.Log("LegRL: " + LegRL.HingeJoint.angle);
            Time.timeScale = 0.0f;
        }

        // headDown means the body's up axis points below horizontal. bellyDown and backDown mean
        // the right axis is within about 45.6° of straight down or straight up, since the cosine
        // of 45.6° is about 0.7.
        headDown = TransformToFollow.up.y < 0;
        bellyDown = TransformToFollow.right.y < -0.7;
        backDown = TransformToFollow.right.y > 0.7;

        float velocity = Body.RBody.velocity.y;

        // Poses are chosen every frame while in FLYING, so spring targets and their random jitter
        // are reapplied each frame.
        if (stickState == StickmanState.FLYING)
        {
            if (velocity < 0)
            {
                // While falling the order of checks matters: belly, then back, then head-down. A
                // body that is both head-down and belly-down gets the belly pose.
                if (bellyDown)
                {
                    SetBehaviourBellyDown();
                }
                else if (backDown)
                {
                    SetBehaviourBackDown();
                }
                else if (headDown)
                {
                    SetBehaviourHeadDown();
                }
                else
                {
                    SetBehaviourFlying();
                }
            }
            else
            {
                // While rising, some tuck ids get fixed poses. Each string holds 11
                // colon-separated angles in the joint order used by SetBehaviourCustom (Head,
                // ArmRU, ArmRL, ArmLU, ArmLL, LegRU, LegRL, FootR, LegLU, LegLL, FootL).
                if (currentTuck.id == 9)
                {
                    SetBehaviourCustom("0:180:45:120:0:45:0:0:315:345:0");
                }
                else if (currentTuck.id == 11)
                {
                    SetBehaviourCustom("15:180:0:180:0:0:0:0:0:0:0");
                }
                else if (currentTuck.id == 12)
                {
                    SetBehaviourCustom("345:160:0:160:0:25:330:0:15:330:0");
                }
                else if (currentTuck.id == 18 || currentTuck.id == 19 || currentTuck.id == 20 || currentTuck.id == 21)
                {
                    SetBehaviourCustom("345:315:0:315:0:0:0:330:0:0:330");
                }
                else
                {
                    SetBehaviourFlying();
                }
            }
        }
    }


    /// <summary>
    /// Halves the falling-phase torque in FLYING compared with TUCKING.
    /// </summary>
    private float flyingRotMultiple = 0.5f;
    private float idleTime;
    public float StartJumpZAngle { get; set; }
    /// <summary>
    /// Runs only in FLYING or TUCKING, so the idle timer and spin torque are inactive during setup
    /// and after the jump ends.
    /// </summary>
    void FixedUpdate()
    {
        if (stickState != StickmanState.FLYING && stickState != StickmanState.TUCKING)
        {
            return;
        }

        // Inside FixedUpdate, Time.deltaTime returns the fixed timestep. Five seconds in total
        // below speed 3 with no fast frame in between counts as a stall.
        if (Body.RBody.velocity.magnitude < 3)
        {
            idleTime += Time.deltaTime;
            if (idleTime > 5f)
            {
                // A stall ends the jump only after the water has been touched. The DONEJUMP change
                // then stops FixedUpdate, so this runs once per stall.
                if (OnWaterCount != 0)
                {
                    CheckEndGame();
                    ChangeState(StickmanState.DONEJUMP);
                }
            }
        }
        else
        {
            idleTime = 0;
        }



        // The torque size grows with linear speed. For example, speed 10 with rotSpeedMultiply 1,
        // rotSide 1 and scale 1 gives 10 × 500 = 5000 along -z; rotSide flips the spin direction.
        Vector3 torque = Body.RBody.velocity.magnitude * 500 * Vector3.back * currentTuck.rotSpeedMultiply * currentTuck.rotSide * accelerationScale;

        const ForceMode forceMode = ForceMode.Acceleration;

        // A tuck with zero spin still gets a constant unit torque about -z, and none of the
        // speed-scaled torque.
        if (currentTuck.rotSpeedMultiply == 0)
        {
            Body.RBody.AddTorque(Vector3.back, forceMode);
            return;
        }

        // While rising, only 2% is applied, using the default ForceMode.Force, so the body's mass
        // reduces the effect. The 5000 example becomes 100.
        if (Body.RBody.velocity.y > 0)
        {
            Body.RBody.AddTorque(torque * 0.02f);
            return;
        }

        // While falling, the torque is applied as an acceleration, ignoring mass. The 5000 example
        // gives 2500 in FLYING and the full 5000 in TUCKING.
        if (stickState == StickmanState.FLYING)
        {
            Body.RBody.AddTorque(torque * flyingRotMultiple, forceMode);
        }
        else if (stickState == StickmanState.TUCKING)
        {
            Body.RBody.AddTorque(torque, forceMode);
        }
    }

    /// <summary>
    /// Places the arrow 1 right and 2 up from the head, tilted 45°. iTween's RotateBy amount is in
    /// full turns, so 0.08 swings it about 28.8° back and forth over 1.5 s.
    /// </summary>
    private void ProcArrowForce()
    {
        arrowStart.transform.position = Head.transform.position + new Vector3(1, 2);
        arrowStart.localEulerAngles = new Vector3(0, 0, 45);

        iTween.RotateBy(arrowStart.gameObject, iTween.Hash("z", 0.08f, "easeType", iTween.EaseType.linear, "loopType", "pingPong", "time", 1.5f));
    }


    /// <summary>
    /// Records the aim angle, 0 to 180 degrees and unsigned, but the impulses below do not use it.
    /// They push the head 450 × forcemultiply up and a fixed 450 right. For example, a multiplier
    /// of 1.25 gives 562.5 up and 450 right.
    /// </summary>
    public void StartForceJump(float forcemultiply = 1)
    {
        Vector3 direction = (arrowEnd.position - arrowStart.position).normalized;
        StartJumpZAngle = Vector3.Angle(direction, Vector3.up);

        Debug.Log(StartJumpZAngle.ToString() + "..");

        // Linear velocities are cleared first so the impulses act from rest; angular velocities
        // are left as they are.
        ZeroVelocity();
        Head.RBody.AddForce(Vector3.up * _jumpForce * forcemultiply, ForceMode.Impulse);
        Head.RBody.AddForce(Vector3.right * _jumpForce, ForceMode.Impulse);
    }

    /// <summary>
    /// Reports a finished jump. Two-player mode updates the controller's statistics and respawns at
    /// once. One-player mode plays a graded sound, shows localized text and, only on a win, credits
    /// goals and schedules the next game.
    /// </summary>
    void CheckEndGame()
    {
        bool win = false;
        string wordToShow = string.Empty;
        SoundManager soundManager = SoundManager.instance;

        if (loadType == LoadType.TwoPlayers)
        {

            GameplayController2P gController2P = GameplayController2P.instance;

            int result2p = CheckWin(GameplayController2P.instance.ConePlace.position.x);

            // Any negative CheckWin code is a failure. The failure splash is not shown for -2
            // (hit), and every other result shows a splash at water level under the body.
            if (result2p < 0)
            {
                soundManager.JumpFailed();
                win = false;
                if (result2p != -2)
                    GameplayController2P.instance.ShowSplashFail(new Vector3(Body.transform.position.x, -50, 0));
            }
            else
            {
                soundManager.JumpOK();
                win = true;
                GameplayController2P.instance.ShowSplashSuccess(new Vector3(Body.transform.position.x, -50, 0));
            }

            // Counted for every finished jump; JumpSuccessful and FlipCount change only on a win.
            controller.JumpCount++;

            if (win)
            {
                controller.FlipCount += controller.tempFlips;
                controller.JumpSuccessful++;
                // The shown ratio is attempts per success. For example, 4 jumps with 2 successes
                // gives 2.0. JumpSuccessful has just been incremented, so the divisor is at least
                // 1.
                gController2P.ingameUI.UI2P.ShowNotiOK(controller.FlipCount, (float)controller.JumpCount / controller.JumpSuccessful);
            }
            else
            {
                gController2P.ingameUI.UI2P.ShowNotiFail();
            }

            // The next stage is chosen and a new stickman spawned whatever the result.
            controller.CurrentStage = GameplayController2P.instance.DecideNextStage();
            controller.InvokeSpawnStickMan();
        }
        else
        {
            int language = GameplayController.instance.gConfig.Language;

            int resultOnePlayer = CheckWin(GameplayController.instance.ConePlace.position.x);

            // FirstTime counts finished jumps up to 10 and is set straight to 10 on the first win.
            // While it is below 10, launching shows the tuck help.
            if (GameData.instance.FirstTime < 10)
            {
                GameData.instance.FirstTime++;
            }

            if (resultOnePlayer < 0)
            {
                win = false;

                if (resultOnePlayer != -2)
                    GameplayController.instance.ShowSplashFail(new Vector3(Body.transform.position.x, -50, 0));
            }
            else
            {
                GameplayController.instance.ShowSplashSuccess(new Vector3(Body.transform.position.x, -50, 0));
                GameData.instance.FirstTime = 10;
                win = true;
            }


            string descToShow = string.Empty;
            // Maps each CheckWin code to a sound and a localized title. The -4 and -5 codes have
            // no description, so descToShow stays empty for them.
            switch (resultOnePlayer)
            {
                case -1:
                    soundManager.MissedLanding(pitch);
                    wordToShow = MultiLanguage.NOTI_MISSEDLANDING[language];
                    descToShow = MultiLanguage.NOTI_MISSEDLANDING_DESC[language];
                    break;
                case -2:
                    soundManager.GotHit(pitch);
                    wordToShow = MultiLanguage.NOTI_GOTHIT[language];
                    descToShow = MultiLanguage.NOTI_GOTHIT_DESC[language];
                    break;
                case -3:
                    soundManager.NotTuck(pitch);
                    wordToShow = MultiLanguage.NOTI_NOTTUCK[language];
                    descToShow = MultiLanguage.NOTI_NOTTUCK_DESC[language];
                    break;
                case -4:
                    soundManager.BackFlop(pitch);
                    wordToShow = MultiLanguage.NOTI_BACKFLOP[language];
                    break;
                case -5:
                    soundManager.BellyFlop(pitch);
                    wordToShow = MultiLanguage.NOTI_BELLYFLOP[language];
                    break;
                case -6:
                    soundManager.StillTuck(pitch);
                    wordToShow = MultiLanguage.NOTI_STILLTUCK[language];
                    descToShow = MultiLanguage.NOTI_STILLTUCK_DESC[language];
                    break;
                case 0:
                    soundManager.OK(pitch);
                    wordToShow = MultiLanguage.NOTI_OK[language];
                    break;
                case 1:
                    soundManager.Good(pitch);
                    wordToShow = MultiLanguage.NOTI_GOOD[language];
                    break;
                case 2:
                    soundManager.Cool(pitch);
                    wordToShow = MultiLanguage.NOTI_COOL[language];
                    break;
                case 3:
                    soundManager.Awsome(pitch);
                    wordToShow = MultiLanguage.NOTI_AWESOME[language];
                    break;
                case 4:
                    soundManager.Amazing(pitch);
                    wordToShow = MultiLanguage.NOTI_AMAZING[language];
                    break;
                case 5:
                    soundManager.Perfect(pitch);
                    wordToShow = MultiLanguage.NOTI_PERFECT[language];
                    break;
                case 6:
                    soundManager.Unbelievable(pitch);
                    wordToShow = MultiLanguage.NOTI_UNBELIEVABLE[language];
                    break;
                case 7:
                    soundManager.RightOn(pitch);
                    wordToShow = MultiLanguage.NOTI_RIGHTON[language];
                    break;
            }

            if (win)
            {
                // A JumpCount goal gains 1 per win. A FlipCount goal gains the truncated flip
                // total, so 2.5 flips count as 2, while the level FlipCount below receives the
                // full 2.5.
                if (GameData.instance.CurrentPlayerGoal.Type == GoalType.JumpCount)
                {
                    GameData.instance.AddGoalProgress(1, stickid, currentTuck.id);
                }
                else if (GameData.instance.CurrentPlayerGoal.Type == GoalType.FlipCount)
                {
                    GameData.instance.AddGoalProgress((int)tempFlip, stickid, currentTuck.id);
                }
                GameplayController.instance.FlipCount += tempFlip;
                GameplayController.instance.IncreaseLevelProgress();
                // A new game is scheduled only on a win; after a failure, nothing here restarts
                // play.
                GameplayController.instance.StartNewGameDelay(3.0f);
            }

            GameplayController.instance.IngameUI.ShowTextDoneJump(wordToShow, win, descToShow);
        }

    }

    /// <summary>
    /// Check การจบเกม
    /// </summary>
    public int CheckWin(float conePos)
    {
        // Checks run in priority order, and the first match decides the result. Overshooting the
        // cone gives -1, a hit -2 and no tuck -3. An entry led by an extremity is graded by tilt;
        // otherwise the code is -6 if still tucked, -4 for back-down, -5 for belly-down, and 0 for
        // anything else.
        int result = 0;

        // conePos is the cone's world x. Passing it with the body outranks every other result,
        // including a hit.
        if (Body.transform.position.x > conePos)
        {
            result = -1;
        }
        else if (IsHit)
        {
            result = -2;
        }
        else if (!IsTuckPressed)
        {
            result = -3;
        }
        else if (FirstPartHitWater.Equals(Head.gameObject.name) ||
                FirstPartHitWater.Equals(ArmLL.gameObject.name) ||
                FirstPartHitWater.Equals(ArmRL.gameObject.name) ||
                FirstPartHitWater.Equals(FootL.gameObject.name) ||
                FirstPartHitWater.Equals(FootR.gameObject.name) ||
                FirstPartHitWater.Equals(LegLL.gameObject.name) ||
                FirstPartHitWater.Equals(LegRL.gameObject.name))
        {
            // Tilt is read from the body's right axis. right.y below -0.9 is a belly flop (-5) and
            // above 0.9 a back flop (-4). Exactly ±0.9 falls through to the 7 band. Otherwise |y|
            // in (0.65, 0.9] gives 7, (0.55, 0.65] gives 1, and so on down to 0.15 or less, which
            // gives 6. For example, right.y = 0.3 gives 4.
            if (TransformToFollow.right.y < -0.9f)
                result = -5;
            else if (TransformToFollow.right.y > 0.9f)
                result = -4;

            else if (Mathf.Abs(TransformToFollow.right.y) > 0.65f)
                result = 7;

            else if (Mathf.Abs(TransformToFollow.right.y) > 0.55f)
                result = 1;
            else if (Mathf.Abs(TransformToFollow.right.y) > 0.45f)
                result = 2;
            else if (Mathf.Abs(TransformToFollow.right.y) > 0.35f)
                result = 3;
            else if (Mathf.Abs(TransformToFollow.right.y) > 0.25f)
                result = 4;
            else if (Mathf.Abs(TransformToFollow.right.y) > 0.15f)
                result = 5;
            else
                result = 6;
        }
        else if (stickState == StickmanState.TUCKING)
        {
            result = -6;
        }
        else if (backDown)
        {
            result = -4;
        }
        else if (bellyDown)
        {
            result = -5;
        }
        else
        {
            result = 0;
        }

        return result;
    }

    /// <summary>
    /// Holds the kinematic body created when no ground body is found, so RemoveAnchor can destroy
    /// it and report the launch as not fully grabbed.
    /// </summary>
    private GameObject AdditionAnchor;

    /// <summary>
    /// Fixes both feet to a body near the left foot. The search covers a 2-unit sphere at the
    /// foot's x and y with z set to 0, and uses the first collider tagged Ground. If that object
    /// has no Rigidbody, or none is found, a new kinematic body is created at the foot.
    /// </summary>
    void CreateAnchorPos()
    {
        Vector3 centerFoot = new Vector3(FootL.transform.position.x, FootL.transform.position.y, 0);

        Collider[] colliders = Physics.OverlapSphere(centerFoot, 2f);
        Rigidbody groundRB = null;
        foreach (var collider in colliders)
        {
            if (collider.gameObject.tag == "Ground")
            {
                groundRB = collider.gameObject.GetComponent<Rigidbody>();
                break;
            }
        }

        if (groundRB == null)
        {
            groundRB = new GameObject().AddComponent<Rigidbody>();
            groundRB.transform.position = centerFoot;
            groundRB.isKinematic = true;
            AdditionAnchor = groundRB.gameObject;
        }

        FixedJoint anchorJointToL = FootL.gameObject.AddComponent<FixedJoint>();
        FixedJoint anchorJointToR = FootR.gameObject.AddComponent<FixedJoint>();

        anchorJointToL.connectedBody = groundRB;
        anchorJointToR.connectedBody = groundRB;

        // Joint preprocessing is turned off on both foot joints.
        anchorJointToL.enablePreprocessing = false;
        anchorJointToR.enablePreprocessing = false;

    }

    /// <summary>
    /// A request for the current state is ignored unless the state is None. The previous state is
    /// kept so FLYING can tell a launch from PREPARE apart from other entries.
    /// </summary>
    public void ChangeState(StickmanState state, float forcemultiply = 1)
    {
        if (stickState != StickmanState.None && stickState == state)
        {
            return;
        }

        StickmanState prevState = stickState;
        stickState = state;
        switch (stickState)
        {
            // FREE resets the per-jump counters and flags, makes the bodies dynamic and sets the
            // base pose. It then resets every InteracObjects in the scene, locks the body's
            // rotation and z position, and anchors the feet. The base pose is set before
            // CreateAnchorPos so the anchor is placed at the reset foot position.
            case StickmanState.FREE:
                OnWaterCount = 0;
                IsTuckPressed = false;
                IsHit = false;
                body_rotation = 0;

                SetBodyKinematic(false);
                arrowStart.gameObject.SetActive(false);
                SetStickBasePose(currentTuck.isBackWards);

                if (loadType == LoadType.OnePlayer)
                {
                    GameplayController.instance.IngameUI.ShowPrepare();
                    GameplayController.instance.camera.IsFollowTarget = false;
                }
                else
                {
                    GameplayController2P.instance.camera.IsFollowTarget = false;
                }

                InteracObjects[] items = GameObject.FindObjectsOfType<InteracObjects>();
                foreach (var item in items)
                {
                    item.Reset();
                }

                Body.RBody.constraints = RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotation;

                CreateAnchorPos();

                break;
            // PREPARE drops any held item, shows the arrow, and snaps to the kinematic crouch,
            // which keeps the left foot in place. In two-player mode no UI or camera change is
            // made here.
            case StickmanState.PREPARE:
                RemoveHolding();
                arrowStart.gameObject.SetActive(true);
                SetStickPreparePose(currentTuck.isBackWards);
                ProcArrowForce();

                if (loadType == LoadType.OnePlayer)
                {
                    GameplayController.instance.IngameUI.HidePrepare();
                    GameplayController.instance.camera.IsFollowTarget = false;
                }

                break;

            // Bodies are made dynamic before the flying springs are set, because PREPARE left them
            // kinematic.
            case StickmanState.FLYING:

                arrowStart.gameObject.SetActive(false);
                iTween.Stop(gameObject);

                SetBodyKinematic(false);
                Jump();

                // Only a launch from PREPARE frees z rotation (x and y rotation and z position
                // stay locked), releases the feet and applies the jump impulse. Entering FLYING
                // from any other state keeps the current motion.
                if (prevState == StickmanState.PREPARE)
                {
                    iTween.Stop(gameObject);
                    Body.RBody.constraints = RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY;
                    Body.RBody.velocity = Vector3.zero;

                    bool fullyGrab = RemoveAnchor();
                    if (fullyGrab)
                    {
                        // A feet anchor on a scene ground body boosts the jump by 25%. For
                        // example, 1 becomes 1.25, which gives a 562.5 up impulse.
                        forcemultiply *= 1.25f;
                    }
                    StartForceJump(forcemultiply);

                    if (loadType == LoadType.OnePlayer)
                    {
                        if (GameData.instance.FirstTime < 10)
                        {
                            GameplayController.instance.IngameUI.ShowHelpTuck();
                        }
                        else
                        {
                            GameplayController.instance.IngameUI.HideHelpTuck();
                        }
                    }
                }

                if (loadType == LoadType.OnePlayer)
                {
                    GameplayController.instance.camera.IsFollowTarget = true;
                }

                Invoke("DoEnableSoundHit", 0.25f);
                break;
            // Entering TUCKING sets IsTuckPressed, which CheckWin needs, and applies the tuck pose
            // at three times the normal stiffness.
            case StickmanState.TUCKING:
                IsTuckPressed = true;
                Tuck(currentTuck);
                break;

            // DONEJUMP only relaxes the pose. Scoring comes from OnWaterCount reaching 1 or from
            // the stall timeout, not from this state change.
            case StickmanState.DONEJUMP:
                SetBehaviourOnWater();
                break;
        }
    }

    void DoEnableSoundHit()
    {
        EnableSoundHit = true;
    }

    /// <summary>
    /// Performs the same steps as the PREPARE branch, but waits 0.25 s after dropping a held item
    /// before posing. It has to be run with StartCoroutine.
    /// </summary>
    IEnumerator StartPrepare()
    {
        if (ItemHolding != null)
        {
            ItemHolding.transform.parent = transform;
            Destroy(ItemHolding);
            yield return new WaitForSeconds(0.25f);
        }

        arrowStart.gameObject.SetActive(true);
        SetStickPreparePose(currentTuck.isBackWards);
        ProcArrowForce();

        if (loadType == LoadType.OnePlayer)
        {
            GameplayController.instance.IngameUI.HidePrepare();
            GameplayController.instance.camera.IsFollowTarget = false;
        }

        yield return new WaitForSeconds(0.1f);
    }

    public void RemoveHolding()
    {
        if (ItemHolding != null)
        {
            ItemHolding.transform.parent = transform;
            Destroy(ItemHolding);
        }
    }

    /// <summary>
    /// Destroys the first FixedJoint on each foot; Destroy takes effect at the end of the frame.
    /// The result is true only when no generated anchor exists, meaning the feet held a scene
    /// ground body. Once destroyed, AdditionAnchor compares equal to null, so a later launch from
    /// real ground also returns true.
    /// </summary>
    public bool RemoveAnchor()
    {
        GameObject foot = FootL.gameObject;
        Destroy(foot.GetComponent<FixedJoint>());

        foot = FootR.gameObject;
        Destroy(foot.GetComponent<FixedJoint>());

        bool fullyGrab = false;

        if (AdditionAnchor != null)
        {
            fullyGrab = false;
            Destroy(AdditionAnchor.gameObject);
        }
        else
        {
            fullyGrab = true;
        }

        return fullyGrab;
    }

    /// <summary>
    /// Stopping by name before starting means a repeated call restarts the leg sequence instead of
    /// running two copies.
    /// </summary>
    public void SetGainerPose()
    {
        StopCoroutine("GainerEnum");
        StartCoroutine("GainerEnum");

    }
    /// <summary>
    /// Set for the 0.2 s that Push runs, so StartPush ignores calls made during that time.
    /// </summary>
    public bool IsPreparePushing;

    /// <summary>
    /// Makes the legs dynamic, then drives them through two spring targets 0.2 s and 0.15 s apart.
    /// The lower legs and feet use ten times the stiffness. It then enters FLYING with a 0.04
    /// multiplier, which only applies if the previous state was PREPARE: the up impulse becomes 18,
    /// or 22.5 when fully grabbed.
    /// </summary>
    IEnumerator GainerEnum()
    {
        LegRU.RBody.isKinematic = false;
        LegRL.RBody.isKinematic = false;
        FootR.RBody.isKinematic = false;
        LegLU.RBody.isKinematic = false;
        LegLL.RBody.isKinematic = false;
        FootL.RBody.isKinematic = false;
        LegRU.SetSpring(SpringForce, DamperForce, 45);
        LegRL.SetSpring(SpringForce * 10, DamperForce, 0);
        FootR.SetSpring(SpringForce * 10, DamperForce, -30);
        LegLU.SetSpring(SpringForce, DamperForce, 45);
        LegLL.SetSpring(SpringForce * 10, DamperForce, 0);
        FootL.SetSpring(SpringForce * 10, DamperForce, -30);

        yield return new WaitForSeconds(0.2f);
        LegRU.SetSpring(SpringForce, DamperForce, 90);
        LegRL.SetSpring(SpringForce * 10, DamperForce, -120);
        FootR.SetSpring(SpringForce * 10, DamperForce, 30);
        LegLU.SetSpring(SpringForce, DamperForce, 90);
        LegLL.SetSpring(SpringForce * 10, DamperForce, -120);
        FootL.SetSpring(SpringForce * 10, DamperForce, 30);

        yield return new WaitForSeconds(0.15f);
        ChangeState(StickmanState.FLYING, 0.04f);
    }

    /// <summary>
    /// Clears the linear velocity of all twelve parts; angular velocity is left unchanged.
    /// </summary>
    public void ZeroVelocity()
    {
        Body.RBody.velocity = Vector3.zero;
        Head.RBody.velocity = Vector3.zero;
        ArmRU.RBody.velocity = Vector3.zero;
        ArmRL.RBody.velocity = Vector3.zero;
        ArmLU.RBody.velocity = Vector3.zero;
        ArmLL.RBody.velocity = Vector3.zero;
        LegRU.RBody.velocity = Vector3.zero;
        LegRL.RBody.velocity = Vector3.zero;
        FootR.RBody.velocity = Vector3.zero;
        LegLU.RBody.velocity = Vector3.zero;
        LegLL.RBody.velocity = Vector3.zero;
        FootL.RBody.velocity = Vector3.zero;

    }

    public void ZeroAngular()
    {
        Body.RBody.angularVelocity = Vector3.zero;
        Head.RBody.angularVelocity = Vector3.zero;
        ArmRU.RBody.angularVelocity = Vector3.zero;
        ArmRL.RBody.angularVelocity = Vector3.zero;
        ArmLU.RBody.angularVelocity = Vector3.zero;
        ArmLL.RBody.angularVelocity = Vector3.zero;
        LegRU.RBody.angularVelocity = Vector3.zero;
        LegRL.RBody.angularVelocity = Vector3.zero;
        FootR.RBody.angularVelocity = Vector3.zero;
        LegLU.RBody.angularVelocity = Vector3.zero;
        LegLL.RBody.angularVelocity = Vector3.zero;
        FootL.RBody.angularVelocity = Vector3.zero;
    }
    /// <summary>
    /// Kinematic bodies ignore forces and joint springs. PREPARE sets this to true so its crouch
    /// can be placed through transforms, and FREE and FLYING set it back to false.
    /// </summary>
    void SetBodyKinematic(bool state)
    {
        Body.RBody.isKinematic = state;
        Head.RBody.isKinematic = state;
        ArmRU.RBody.isKinematic = state;
        ArmRL.RBody.isKinematic = state;
        ArmLU.RBody.isKinematic = state;
        ArmLL.RBody.isKinematic = state;
        LegRU.RBody.isKinematic = state;
        LegRL.RBody.isKinematic = state;
        FootR.RBody.isKinematic = state;
        LegLU.RBody.isKinematic = state;
        LegLL.RBody.isKinematic = state;
        FootL.RBody.isKinematic = state;
    }
    /// <summary>
    /// A backwards tuck turns the body 180° about y to face the other way. Each part's local angles
    /// are then zeroed before ResetPose is called on it.
    /// </summary>
    public void SetStickBasePose(bool isBackWards)
    {
        if (isBackWards)
        {
            Body.transform.localEulerAngles = new Vector3(0, 180, 0);
        }
        else
        {
            Body.transform.localEulerAngles = new Vector3(0, 0, 0);
        }
        Head.transform.localEulerAngles = new Vector3(0, 0, 0);
        ArmRU.transform.localEulerAngles = new Vector3(0, 0, 0);
        ArmRL.transform.localEulerAngles = new Vector3(0, 0, 0);
        ArmLU.transform.localEulerAngles = new Vector3(0, 0, 0);
        ArmLL.transform.localEulerAngles = new Vector3(0, 0, 0);
        LegRU.transform.localEulerAngles = new Vector3(0, 0, 0);
        LegRL.transform.localEulerAngles = new Vector3(0, 0, 0);
        FootR.transform.localEulerAngles = new Vector3(0, 0, 0);
        LegLU.transform.localEulerAngles = new Vector3(0, 0, 0);
        LegLL.transform.localEulerAngles = new Vector3(0, 0, 0);
        FootL.transform.localEulerAngles = new Vector3(0, 0, 0);

        Body.ResetPose();
        Head.ResetPose();
        ArmRU.ResetPose();
        ArmRL.ResetPose();
        ArmLU.ResetPose();
        ArmLL.ResetPose();
        LegRU.ResetPose();
        LegRL.ResetPose();
        FootR.ResetPose();
        LegLU.ResetPose();
        LegLL.ResetPose();
        FootL.ResetPose();

    }
    /// <summary>
    /// The left foot's world position is recorded before the limbs are posed. The body is then
    /// shifted by the difference, so the foot ends where it started. For example, a foot that moved
    /// by (0.3, -0.2) moves the body by (-0.3, 0.2). The delta is a world offset added to
    /// localPosition, so it matches only when the body's parent does not rotate or scale.
    /// </summary>
    public void SetStickPreparePose(bool isBackWards)
    {
        SetBodyKinematic(true);

        Vector3 foot = FootL.transform.position;
        if (isBackWards)
        {
            Body.transform.localEulerAngles = new Vector3(0, 180, -30);
            Head.transform.localEulerAngles = new Vector3(0, 0, 0);
            ArmRU.transform.localEulerAngles = new Vector3(0, 0, -15);
            ArmRL.transform.localEulerAngles = new Vector3(0, 0, 0);
            ArmLU.transform.localEulerAngles = new Vector3(0, 0, -15);
            ArmLL.transform.localEulerAngles = new Vector3(0, 0, 0);
            LegRU.transform.localEulerAngles = new Vector3(0, 0, 90);
            LegRL.transform.localEulerAngles = new Vector3(0, 0, -90);
            FootR.transform.localEulerAngles = new Vector3(0, 0, 30);
            LegLU.transform.localEulerAngles = new Vector3(0, 0, 90);
            LegLL.transform.localEulerAngles = new Vector3(0, 0, -90);
            FootL.transform.localEulerAngles = new Vector3(0, 0, 30);
        }
        else
        {
            Body.transform.localEulerAngles = new Vector3(0, 0, -30);
            Head.transform.localEulerAngles = new Vector3(0, 0, 0);
            ArmRU.transform.localEulerAngles = new Vector3(0, 0, 150);
            ArmRL.transform.localEulerAngles = new Vector3(0, 0, 45);
            ArmLU.transform.localEulerAngles = new Vector3(0, 0, 150);
            ArmLL.transform.localEulerAngles = new Vector3(0, 0, 45);
            LegRU.transform.localEulerAngles = new Vector3(0, 0, 90);
            LegRL.transform.localEulerAngles = new Vector3(0, 0, -90);
            FootR.transform.localEulerAngles = new Vector3(0, 0, 30);
            LegLU.transform.localEulerAngles = new Vector3(0, 0, 90);
            LegLL.transform.localEulerAngles = new Vector3(0, 0, -90);
            FootL.transform.localEulerAngles = new Vector3(0, 0, 30);
        }
        Vector3 posDiff = new Vector3(foot.x - FootL.transform.position.x, foot.y - FootL.transform.position.y, 0);

        Body.transform.localPosition += posDiff;
        Head.SetSpring();
        ArmRU.SetSpring();
        ArmRL.SetSpring();
        ArmLU.SetSpring();
        ArmLL.SetSpring();
        LegRU.SetSpring();
        LegRL.SetSpring();
        FootR.SetSpring();
        LegLU.SetSpring();
        LegLL.SetSpring();
        FootL.SetSpring();
    }

    void InvokeSetBody()
    {
        SetBodyKinematic(false);
    }

    public void Jump()
    {
        SetBehaviourFlying();
    }
    /// <summary>
    /// The arms are raised (150 upper, 30 lower), and the legs slightly bent with the feet at -45.
    /// Every call draws new jittered spring values.
    /// </summary>
    void SetBehaviourFlying()
    {
        Head.SetSpring(SpringForce, DamperForce, 0);
        ArmRU.SetSpring(SpringForce, DamperForce, 150);
        ArmLU.SetSpring(SpringForce, DamperForce, 150);
        ArmRL.SetSpring(SpringForce, DamperForce, 30);
        ArmLL.SetSpring(SpringForce, DamperForce, 30);
        LegLU.SetSpring(SpringForce, DamperForce, 0);
        LegRU.SetSpring(SpringForce, DamperForce, 0);
        LegLL.SetSpring(SpringForce, DamperForce, -15);
        LegRL.SetSpring(SpringForce, DamperForce, -15);
        FootL.SetSpring(SpringForce, DamperForce, -45);
        FootR.SetSpring(SpringForce, DamperForce, -45);
    }

    /// <summary>
    /// Uses half stiffness. The limbs get two-element JointSpring arrays whose targets are swapped
    /// between sides; for example, ArmRU has 60/30 and ArmLU has 30/60.
    /// </summary>
    void SetBehaviourOnWater()
    {
        Head.SetSpring(SpringForce * 0.5f, DamperForce, 10);
        ArmRU.SetSpring(new JointSpring[] { new JointSpring() { spring = SpringForce * 0.5f, damper = DamperForce, targetPosition = 60 },
                                                                      new JointSpring() { spring = SpringForce * 0.5f, damper = DamperForce, targetPosition = 30 }
                                                                    });
        ArmLU.SetSpring(new JointSpring[] { new JointSpring() { spring = SpringForce * 0.5f, damper = DamperForce, targetPosition = 30 },
                                                                      new JointSpring() { spring = SpringForce * 0.5f, damper = DamperForce, targetPosition = 60 }
                                                                     });
        ArmRL.SetSpring(new JointSpring[] { new JointSpring() { spring = SpringForce * 0.5f, damper = DamperForce, targetPosition = 30 },
                                                                      new JointSpring() { spring = SpringForce * 0.5f, damper = DamperForce, targetPosition = 45 }
                                                                    });
        ArmLL.SetSpring(new JointSpring[] { new JointSpring() { spring = SpringForce * 0.5f, damper = DamperForce, targetPosition = 45 },
                                                                      new JointSpring() { spring = SpringForce * 0.5f, damper = DamperForce, targetPosition = 30 }
                                                                    });
        LegLU.SetSpring(new JointSpring[] { new JointSpring() { spring = SpringForce * 0.5f, damper = DamperForce, targetPosition = 5 },
                                                                      new JointSpring() { spring = SpringForce * 0.5f, damper = DamperForce, targetPosition = -5 }
                                                                    });
        LegRU.SetSpring(new JointSpring[] { new JointSpring() { spring = SpringForce * 0.5f, damper = DamperForce, targetPosition = -5 },
                                                                      new JointSpring() { spring = SpringForce * 0.5f, damper = DamperForce, targetPosition = 5 }
                                                                    });
        LegLL.SetSpring(new JointSpring[] { new JointSpring() { spring = SpringForce * 0.5f, damper = DamperForce, targetPosition = -15 },
                                                                      new JointSpring() { spring = SpringForce * 0.5f, damper = DamperForce, targetPosition = 15 }
                                                                    });
        LegRL.SetSpring(new JointSpring[] { new JointSpring() { spring = SpringForce * 0.5f, damper = DamperForce, targetPosition = 15 },
                                                                      new JointSpring() { spring = SpringForce * 0.5f, damper = DamperForce, targetPosition = -15 }
                                                                    });
        FootL.SetSpring(SpringForce * 0.5f, DamperForce, -30);
        FootR.SetSpring(SpringForce * 0.5f, DamperForce, -30);
    }

    /// <summary>
    /// The three falling poses change only the head target (0, -15 or 15). The other joints keep
    /// whatever targets they had before.
    /// </summary>
    void SetBehaviourHeadDown()
    {
        Head.SetSpring(SpringForce, DamperForce, 0);
    }
    void SetBehaviourBellyDown()
    {
        Head.SetSpring(SpringForce, DamperForce, -15);
    }

    void SetBehaviourBackDown()
    {
        Head.SetSpring(SpringForce, DamperForce, 15);
    }

    /// <summary>
    /// The string needs at least 11 colon-separated numbers in joint order. Fewer entries throw an
    /// index error, and a non-numeric entry makes float.Parse throw.
    /// </summary>
    void SetBehaviourCustom(string jointPose)
    {
        string[] poses = jointPose.Split(':');
        Head.SetSpring(SpringForce, DamperForce, float.Parse(poses[0]));
        ArmRU.SetSpring(SpringForce, DamperForce, float.Parse(poses[1]));
        ArmRL.SetSpring(SpringForce, DamperForce, float.Parse(poses[2]));
        ArmLU.SetSpring(SpringForce, DamperForce, float.Parse(poses[3]));
        ArmLL.SetSpring(SpringForce, DamperForce, float.Parse(poses[4]));
        LegRU.SetSpring(SpringForce, DamperForce, float.Parse(poses[5]));
        LegRL.SetSpring(SpringForce, DamperForce, float.Parse(poses[6]));
        FootR.SetSpring(SpringForce, DamperForce, float.Parse(poses[7]));
        LegLU.SetSpring(SpringForce, DamperForce, float.Parse(poses[8]));
        LegLL.SetSpring(SpringForce, DamperForce, float.Parse(poses[9]));
        FootL.SetSpring(SpringForce, DamperForce, float.Parse(poses[10]));
    }
    /// <summary>
    /// jointPose uses the same 11-joint order as SetBehaviourCustom. Stiffness is tripled, about
    /// 15000 with the default spring.
    /// </summary>
    void Tuck(StickmanTuckData tuckdata)
    {
        float multiply = 3f;

        Head.SetSpring(SpringForce * multiply, DamperForce, tuckdata.jointPose[0]);
        ArmRU.SetSpring(SpringForce * multiply, DamperForce, tuckdata.jointPose[1]);
        ArmRL.SetSpring(SpringForce * multiply, DamperForce, tuckdata.jointPose[2]);
        ArmLU.SetSpring(SpringForce * multiply, DamperForce, tuckdata.jointPose[3]);
        ArmLL.SetSpring(SpringForce * multiply, DamperForce, tuckdata.jointPose[4]);
        LegRU.SetSpring(SpringForce * multiply, DamperForce, tuckdata.jointPose[5]);
        LegRL.SetSpring(SpringForce * multiply, DamperForce, tuckdata.jointPose[6]);
        FootR.SetSpring(SpringForce * multiply, DamperForce, tuckdata.jointPose[7]);
        LegLU.SetSpring(SpringForce * multiply, DamperForce, tuckdata.jointPose[8]);
        LegLL.SetSpring(SpringForce * multiply, DamperForce, tuckdata.jointPose[9]);
        FootL.SetSpring(SpringForce * multiply, DamperForce, tuckdata.jointPose[10]);
    }

    void zeroTimeScale()
    {
        Time.timeScale = 0;
    }

    /// <summary>
    /// Starts a push only when none is already in progress.
    /// </summary>
    public void StartPush()
    {
        if (IsPreparePushing)
            return;

        StartCoroutine(Push());
    }

    /// <summary>
    /// After 0.1 s, all linear velocities are cleared and the body gets a (900, 1500, 0) impulse.
    /// The guard flag is cleared 0.1 s after that.
    /// </summary>
    IEnumerator Push()
    {
        IsPreparePushing = true;
        yield return new WaitForSeconds(0.1f);
        ZeroVelocity();
        Body.RBody.AddForce(new Vector3(0.6f, 1, 0f) * 1500f, ForceMode.Impulse);
        yield return new WaitForSeconds(0.1f);
        IsPreparePushing = false;
    }
}

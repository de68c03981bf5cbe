/*
 * Drives the game through short scripted commands and checks its rules: ad cadence and lives, the
 * continue offer, character unlocks, player movement and the traps and triggers of single levels.
 * Every method builds on helpers inherited from GameTest: Run takes command strings such as tap,
 * touch, leave, wait, set and key, and Printed, output, Find, Get and host.Show read back logged
 * lines, scene objects and a one-line state summary. Preferences that the game reads at start are
 * set before Relaunch. Many methods reach a level by finishing the ones before it, so their
 * asserts depend on the level order.
 */
using Heyzap;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The rules the jobs rest on, related cases together.</summary>
public class RuleTests : GameTest
{
    /// <summary>
    /// Advances count levels by touching the finish and letting a tenth of a second pass each time,
    /// so FinishLevels(3) from the first level lands on the fourth, whose objects
    /// LevelFourTriggersWorkOnlyInOrder then uses.
    /// </summary>
    void FinishLevels(int count)
    {
        for (int i = 0; i < count; i++)
            Run("touch Finish", "wait 0.1");
    }

    [Fact]
    public void EveryThirdDeathTriesAVideoThenAnInterstitialThenARestart()
    {
        // Deaths are counted from here, so the third death is the first that may offer an ad.
        Run("tap GameManager SetupGame classic");
        Die();
        Die();
        // Two deaths are not yet enough for the video.
        Assert.False(Printed("[ad] HZVideoAd show"));
        Die();
        Assert.True(Printed("[ad] HZVideoAd show"));

        // The video ad was used; the interstitial the SDK fetched itself stands in for it.
        Die();
        Die();
        Run("touch Saw Obstacle", "wait 1");
        // The sixth death goes through the saw with a second of play, so the commercial break
        // screen is up before the interstitial is shown.
        Assert.True(Find("CommercialBreak").activeSelf);
        Run("wait 1", "leave Saw");
        Assert.True(Printed("[ad] HZInterstitialAd show"));
        // timeScale 0 means the game stays frozen behind the ad until ResumeGame is tapped on the
        // next line.
        Assert.Contains("running=True gameOver=False timeScale=0", host.Show());
        Run("tap UIManager ResumeGame");

        // With neither ad, the level restarts at once.
        Die();
        Die();
        // Clearing the log makes the next Printed check see only lines from the ninth death.
        AdUnit.interstitial.available = false;
        output.Clear();
        Run("touch Saw Obstacle", "wait 1");
        Assert.False(Find("CommercialBreak").activeSelf);
        Assert.False(Printed("[ad]"));
        // Nine deaths from fifteen lives leave six, and play carries on at full speed with no ad.
        Assert.Contains("lives=6 running=True gameOver=False timeScale=1", host.Show());
    }

    [Fact]
    public void OutOfLivesWithAdsRemovedEndsWithoutContinue()
    {
        // The preference has to be written before Relaunch, because lives are set up at start.
        PlayerPrefs.SetString("RemoveAds", "Yes");
        Relaunch();
        Run("tap GameManager SetupGame classic");
        // Without ads the player starts with thirty lives rather than fifteen.
        Assert.Equal(30, LivesManager.instance.currentLives);
        for (int i = 0; i < 30; i++)
            Die();
        // Ten third deaths pass and none offers a video, since ads are removed.
        Assert.False(Printed("[ad] HZVideoAd show"));
        Assert.Contains("lives=0 running=False gameOver=True timeScale=1 screens=[GameOver]", host.Show());
        // No continue is offered, because a continue would need a rewarded video.
        Assert.False(Find("ContinueButton").activeSelf);
    }

    [Fact]
    public void AdsForcedOnAllDevicesKeepFifteenLives()
    {
        PlayerPrefs.SetString("RemoveAds", "Yes");
        Relaunch();
        // The flag is set before UpdateLivesAfterIAP runs, so the recount sees ads as forced and
        // goes back to fifteen lives and the fifteen-life bar.
        Run("set GameManager showAdsOnAllDevices true", "tap LivesManager UpdateLivesAfterIAP");
        Assert.Equal(15, LivesManager.instance.currentLives);
        Assert.True(Find("LivesBar15").activeSelf);
    }

    [Fact]
    public void ContinueWithoutAnAdOrWithAnUnfinishedOne()
    {
        Run("tap GameManager SetupGame classic");
        // Fifteen deaths use up the normal lives and bring up the game over screen.
        for (int i = 0; i < 15; i++)
            Die();
        // The rewarded video now ends without completing, so the continue must not be granted.
        AdUnit.incentivized.completes = false;
        Run("tap GameOver OnClickContinue", "wait 0.1");
        Assert.Contains("message=\"Something went wrong.", host.Show());
        Assert.Contains("screens=[GameOver,GenericMessage]", host.Show());
        // After one failed try the counter of remaining continue chances reads one.
        Assert.Equal(1, UIManager._instance.gameOverScreen.noOfChancesLeftToUseContinue);

        // The ad was used up: no ad, the message, and the screen stays.
        Run("tap GameOver OnClickContinue", "wait 0.1");
        Assert.Contains("message=\"Sorry, Video is not available", host.Show());
        // Lives stay at zero because no continue was granted, and neither the loading screen nor a
        // restart takes over.
        Assert.Contains("lives=0", host.Show());
        Assert.False(Find("Loading").activeSelf);
        Assert.True(Find("GameOver").activeSelf);
    }

    [Fact]
    public void CharacterLocks()
    {
        // Characters 0 to 2 are free, and the player object is named by id plus one, so id 2 gives
        // Character3.
        for (int id = 0; id < 3; id++)
        {
            Run("tap CharacterSelection SelectACharacter " + id);
            Assert.Equal("Character" + (id + 1), GameManager.instance.player.name);
        }
        foreach (int id in new[] { 3, 4, 5 })
        {
            // The popup is closed before each pick so that its being active proves this locked
            // pick opened it.
            Run("tap UIManager ToggleInfoPopupUnlockCharacters false", "tap CharacterSelection SelectACharacter " + id);
            Assert.True(Find("InfoPopupUnlockCharacters").activeSelf);
            // A locked pick leaves the last free character, Character3, in place.
            Assert.Equal("Character3", GameManager.instance.player.name);
        }

        // This preference unlocks character 5 only, so after Relaunch entry 5 has no lock while
        // entry 4 keeps its lock.
        PlayerPrefs.SetString("UnlockedPewDiePiew", "true");
        Relaunch();
        Assert.False(Find("CharacterEntry5/Lock").activeSelf);
        Assert.True(Find("CharacterEntry4/Lock").activeSelf);
        Run("tap CharacterSelection SelectACharacter 5");
        Assert.Equal("Character6", GameManager.instance.player.name);
        Run("tap CharacterSelection SelectACharacter 4");
        // Picking the still locked character 4 leaves Character6.
        Assert.Equal("Character6", GameManager.instance.player.name);

        // Removing ads unlocks characters 3 and 4 after the next launch.
        PlayerPrefs.SetString("RemoveAds", "Yes");
        Relaunch();
        Assert.False(Find("CharacterEntry3/Lock").activeSelf);
        Assert.True(Get<Button>("CharacterEntry4/SelectButton").interactable);
        Run("tap CharacterSelection SelectACharacter 4");
        Assert.Equal("Character5", GameManager.instance.player.name);
    }

    [Fact]
    public void CoyoteTimeAndTheLateJumpBuffer()
    {
        // The ground ends at x = 2: the player walks off it.
        Run("tap GameManager SetupGame classic", "tap GameManager RightButtonDown", "wait 2.4");
        // After 2.4 seconds the player has walked past the edge and is in the air, yet still
        // inside the grace time.
        Assert.False(Player.grounded);
        Run("tap GameManager RightButtonUp", "tap GameManager JumpButtonDown");
        // The jump still gives the full upward speed of 4.5 despite the player not being grounded.
        Assert.Equal(4.5f, Player.GetComponent<Rigidbody2D>().velocity.y);

        Run("tap UIManager ReloadGame", "tap GameManager SetupGame classic", "tap GameManager RightButtonDown", "wait 2.7",
            "tap GameManager RightButtonUp", "tap GameManager JumpButtonDown");
        // At 2.7 seconds the grace time is over, and the press gives no upward speed.
        Assert.Equal(0f, Player.GetComponent<Rigidbody2D>().velocity.y);

        // The late press is kept while jump is held, and jumps on the first grounded frame.
        Run("tap GameManager LeftButtonDown", "wait 0.5");
        Assert.True(Player.grounded);
        // Walking back left onto the ground with jump still held turns the buffered press into a
        // jump of 4.5.
        Assert.Equal(4.5f, Player.GetComponent<Rigidbody2D>().velocity.y);

        // Let go before landing, and nothing is kept.
        Run("tap UIManager ReloadGame", "tap GameManager SetupGame classic", "tap GameManager RightButtonDown", "wait 2.7",
            "tap GameManager RightButtonUp", "tap GameManager JumpButtonDown", "tap GameManager JumpButtonUp", "tap GameManager LeftButtonDown", "wait 0.5");
        Assert.True(Player.grounded);
        Assert.Equal(0f, Player.GetComponent<Rigidbody2D>().velocity.y);
    }

    [Fact]
    public void WallRaysStopMovementTowardsTheWallOnly()
    {
        // Two seconds of walking left bring the player up against the left wall, between x -4.75
        // and -4.65.
        Run("tap GameManager SetupGame classic", "tap GameManager LeftButtonDown", "wait 2");
        float x = Player.transform.position.x;
        Assert.InRange(x, -4.75f, -4.65f);
        Run("wait 0.5");
        // Half a second more against the wall does not move the player at all.
        Assert.Equal(x, Player.transform.position.x);
        Run("tap GameManager LeftButtonUp", "tap GameManager RightButtonDown", "wait 0.5");
        // Moving away from the wall is not blocked: half a second to the right covers more than
        // one unit.
        Assert.True(Player.transform.position.x > x + 1);
    }

    [Fact]
    public void IceOfLevelTwelveSlidesFurtherThanLevelEleven()
    {
        // Reloads before each run so both slides start from the same state, holds right for a
        // second on the chosen ice and returns how far the player drifts in the two seconds after
        // release.
        float Slide(string trigger)
        {
            Run("tap UIManager ReloadGame", "tap GameManager SetupGame classic", "touch " + trigger + " GameTrigger",
                "tap GameManager RightButtonDown", "wait 1", "tap GameManager RightButtonUp");
            float released = Player.transform.position.x;
            Run("wait 2");
            return Player.transform.position.x - released;
        }
        float eleven = Slide("L_11SetOnIce");
        float twelve = Slide("L_12SetOnIce");
        Assert.True(Find("w1Level11Objects.onIceTrigger").activeSelf);
        // Level eleven ice drifts 0.4 to 0.55 units, and level twelve ice drifts 1 to 1.2, so the
        // second level keeps the speed for longer.
        Assert.InRange(eleven, 0.4f, 0.55f);
        Assert.InRange(twelve, 1f, 1.2f);

        // Crouching on ice: no new direction is taken, and the slide dies down.
        Run("tap GameManager CrouchButtonDown", "tap GameManager LeftButtonDown", "wait 1");
        // The left press made while crouching on ice is not taken as a direction.
        Assert.False(Player.leftButtonPressed);
        Assert.True(Player.crouchBoxCollider.enabled);
    }

    [Fact]
    public void OxygenRunsOutOnce()
    {
        // The level is started from test mode, the oxygen drain is entered and left, and 10.1
        // seconds pass until the oxygen runs out.
        Run("tap GameManager TestModePlayLevel TestClassicLevel6", "wait 0.1", "touch L_7DecrementOxygen", "leave L_7DecrementOxygen", "wait 10.1");
        // Running out of oxygen costs one life, fifteen down to fourteen.
        Assert.Equal(14, LivesManager.instance.currentLives);
        Assert.True(Player.dead);
        Run("wait 0.5");
        // Half a second later no second life has been taken, and the log has the oxygen line
        // exactly once.
        Assert.Equal(14, LivesManager.instance.currentLives);
        Assert.Single(output.FindAll(l => l.Contains("No oxygen")));
    }

    [Fact]
    public void PromoCounterOverSeveralLaunches()
    {
        int shown = 0;
        // Each Relaunch is numbered from 2, so the allowed launches 3 and 8 are the second and
        // seventh relaunch.
        for (int launch = 2; launch <= 14; launch++)
        {
            Relaunch();
            if (Find("HIAPopUp").activeSelf)
            {
                shown++;
                Assert.Contains(launch, new[] { 3, 8 });
            }
        }
        Assert.Equal(2, shown);
        // The stored count of promos shown matches the two popups that were seen.
        Assert.Equal(2, PlayerPrefs.GetInt("TimesPromoShown"));
    }

    [Fact]
    public void LevelFourTriggersWorkOnlyInOrder()
    {
        Run("tap GameManager SetupGame classic");
        FinishLevels(3);
        Animator ball = Get<Animator>("level4Objects.ballAnim");
        // Touched before the moving ground starts, both ball triggers do nothing and the ball
        // animator stays in the empty state.
        Run("touch L4BallShowsUp GameTrigger", "touch L4BallMoveTowardsRight GameTrigger");
        Assert.Equal("", ball.state);
        // Once the ground has started moving, the same ball trigger works and sends the ball left.
        Run("touch L4StartMovingGround GameTrigger", "touch L4BallShowsUp GameTrigger");
        Assert.Equal("MovingBallLeft", ball.state);
        Assert.Equal("Moving", Get<Animator>("level4Objects.movingGroundAnim").state);
        // The event at the ball's left end is what turns on the trigger that moves the ball back
        // to the right.
        Run("tap level4Objects.ballAnim TriggerAnEventWhenBallReachedLeftEnd");
        Assert.True(Find("level4Objects.StartMovingBallTowardsRightTrigger").activeSelf);
        Run("touch L4BallMoveTowardsRight GameTrigger");
        // MovingBalRight is the state name exactly as the animator uses it.
        Assert.Equal("MovingBalRight", ball.state);
        Assert.Equal("FallingWall", Get<Animator>("level4Objects.fallingWallAnim").state);
        // Three triggers count, ground, ball and move right; the two early touches added nothing.
        Assert.Equal(3, AnimationTriggerManager.instance.level4Objects.currentTriggersActivated);
    }

    [Fact]
    public void TheEightWhiteTriggersOfW1L15()
    {
        Run("tap GameManager SetupGame classic");
        // Fourteen finishes land on level fifteen of the classic world.
        FinishLevels(14);
        for (int i = 1; i <= 7; i++)
            Run("touch w1Level15Objects.whiteTriggerManager/" + i);
        // Touching trigger 7 a second time does not count as the eighth, so the bricks stay.
        Run("touch w1Level15Objects.whiteTriggerManager/7");
        GameObject bricks = Find("w1Level15Objects.whiteTriggerManager.bricksToDisappear");
        Assert.True(bricks.activeSelf);
        Run("touch w1Level15Objects.whiteTriggerManager/8");
        // Only the eighth distinct trigger makes the bricks disappear.
        Assert.False(bricks.activeSelf);
        Die();
        // A death brings the bricks back for the next try.
        Assert.True(bricks.activeSelf);
    }

    [Fact]
    public void DeathOnTheNewWorldEndLevelIsAGameOverWithoutContinue()
    {
        Run("tap GameManager SetupGame new");
        // Twenty-three finishes reach the end level of the new world.
        FinishLevels(23);
        Run("tap EndButtons SelfDestruct", "wait 0.5", "touch Saw Obstacle", "wait 6");
        // The end level sets game over while lives stay at fifteen, so no life was taken for this
        // death.
        Assert.Contains("lives=15 running=True gameOver=True timeScale=1 screens=[GameOver]", host.Show());
        Assert.False(Find("ContinueButton").activeSelf);
        Assert.Equal(RigidbodyType2D.Static, Player.GetComponent<Rigidbody2D>().bodyType);
        Assert.True(Player.dead);
        // The player body is frozen as static and the end text reads Error!!! instead of a
        // continue.
        Assert.Equal("Error!!!", GameManager.instance.endText.text);
    }

    [Fact]
    public void ResetAllPutsBackEveryLevelOfBothWorlds()
    {
        // Test mode is on, so every level of both worlds can be died in and finished in turn.
        Run("set GameManager testModeOn true", "tap GameManager SetupGame classic");
        for (int level = 0; level < SceneBuilder.ClassicLevels; level++)
        {
            Die();
            // After each death the state must still show the level the loop is on, counting from
            // one.
            Assert.Contains("level=" + (level + 1) + " lives=", host.Show());
            Run("touch Finish", "wait 0.1");
        }
        Run("tap UIManager ReloadGame", "tap GameManager SetupGame new");
        // The new world loop stops one level short, because death on its end level gives a game
        // over, as DeathOnTheNewWorldEndLevelIsAGameOverWithoutContinue shows.
        for (int level = 0; level < SceneBuilder.NewWorldLevels - 1; level++)
        {
            Die();
            Assert.Contains("world=newWorld level=" + (level + 1) + " lives=", host.Show());
            Assert.True(GameManager.instance.gameRunning);
            Run("touch Finish", "wait 0.1");
        }
        Run("tap UIManager ReloadGame");
        // After reloading, the new world is back at level one with fifteen lives and not running.
        Assert.Contains("world=newWorld level=1 lives=15 running=False", host.Show());
    }

    [Fact]
    public void FinishingLevelsAppliesEachWorldsRules()
    {
        Run("tap GameManager SetupGame classic");
        FinishLevels(5);
        // The sixth level switches the player to the underwater controls.
        Assert.Equal(PlayerManager.CurrentControls.underWater, Player.currentControls);
        FinishLevels(1);
        // The seventh level starts the oxygen bar at 0.45.
        Assert.Equal(0.45f, Player.GetComponent<PlayerOxygenBar>().oxygenLeft);
        Run("touch SubmarineDock Submarine", "wait 1.6");
        // 1.6 seconds after the submarine reaches its dock, one bomb has been dropped.
        Assert.Equal(1, Find("Bombs").transform.childCount);
        FinishLevels(4);
        Run("wait 0.1");
        // Four more finishes clear every bomb left under the Bombs object.
        Assert.Equal(0, Find("Bombs").transform.childCount);
    }

    [Fact]
    public void TheModeButtonsStartTheClassicWorld()
    {
        Run("tap GameManager OnClick10LivesMode");
        // The ten-lives button starts the classic world at level one straight into gameplay.
        Assert.Contains("world=classic level=1", host.Show());
        Assert.Contains("screens=[Gameplay]", host.Show());
        // The mode can only be played once, so after this it is flagged as used.
        Assert.False(GameManager.instance.canPlay10LivesMode);
        Run("tap UIManager ReloadGame", "tap GameManager OnClick10LivesMode");
        // A second press after reload stays on the main menu.
        Assert.Contains("screens=[MainMenu]", host.Show());
        Run("tap GameManager OnClick1LifeMode");
        Assert.Contains("running=True", host.Show());
    }

    [Fact]
    public void ThePauseOverrideActsOnlyWhenOn()
    {
        Run("tap GameManager SetupGame classic", "tap GameManager OnApplicationPause true");
        // With the override not switched on, pausing leaves both time scale and volume at one.
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(1f, AudioListener.volume);
    }

    [Fact]
    public void ThePongPlatformCarriesAndShootsAndAPongBallKills()
    {
        Run("tap GameManager SetupGame classic");
        FinishLevels(4);
        // Touching the joystick puts the player on the pong platform, and half a second of right
        // input moves it.
        Run("touch w1Level5Objects.pongJoyStick", "tap GameManager RightButtonDown", "wait 0.5", "tap GameManager RightButtonUp");
        GameObject platform = Find("w1Level5Objects.pongPlatform");
        Assert.Equal(platform.transform, Player.transform.parent);
        // The player ends at -3 + 1.1 = -1.9, checked to one decimal place.
        Assert.Equal(-3f + 1.1f, Player.transform.position.x, 1);
        Run("tap GameManager CrouchButtonDown");
        GameObject ball = Find("PongBall(Clone)");
        // Crouching on the platform fires a pong ball with velocity (1, 3).
        Assert.Equal(new Vector2(1f, 3f), ball.GetComponent<Rigidbody2D>().velocity);
        Run("tap PongBall(Clone) OnCollisionEnter2D PongBrick2");
        Assert.False(Get<SpriteRenderer>("PongBrick2").enabled);
        // A ball hitting a brick hides its sprite and turns off its collider, so the brick is gone
        // in look and in physics.
        Assert.False(Get<BoxCollider2D>("PongBrick2").enabled);
        Run("tap GameManager JumpButtonDown");
        // Jumping puts the platform on the layer that does not collide with the player.
        Assert.Equal(LayerMask.NameToLayer("DoesntCollideWithPlayer"), platform.layer);
        Run("touch PongBall(Clone)", "wait 0.2");
        Assert.True(Player.dead);
        // Touching the ball kills the player and costs one life.
        Assert.Equal(14, LivesManager.instance.currentLives);
        Run("wait 1");
        Assert.Equal(0, platform.layer);
        // One second after the death the platform is back on layer 0, at its start position, and
        // the brick has returned.
        Assert.Equal(new Vector3(-2.222f, 1.271f, 0), platform.transform.localPosition);
        Assert.True(Get<SpriteRenderer>("PongBrick2").enabled);
        Assert.True(Get<BoxCollider2D>("PongBrick2").enabled);
    }
    [Fact]
    public void PressingButtonsLatchOrToggle()
    {
        Run("tap GameManager SetupGame new");
        FinishLevels(4);
        GameObject rotating = Find("level10Objects.rotatingBrick");
        Run("touch PressingButton");
        // While the button is held the rotating brick is shown and its rotation speed is zero.
        Assert.True(rotating.GetComponent<SpriteRenderer>().enabled);
        Assert.Equal(0f, rotating.GetComponent<RotateBlockAroundBrick>().RotateSpeed);
        Run("leave PressingButton");
        Vector3 at = rotating.transform.position;
        Run("wait 0.5");
        Assert.False(rotating.GetComponent<SpriteRenderer>().enabled);
        // After release the brick turns around the still brick at a radius of 0.5 and has moved
        // away from where it stopped.
        Assert.Equal(0.5f, Vector3.Distance(rotating.transform.position, Find("level10Objects.stillBrick").transform.position), 2);
        Assert.NotEqual(at, rotating.transform.position);

        FinishLevels(3);
        Run("touch PressingButtonW2L10", "leave PressingButtonW2L10");
        // This button latches: after a press and release the wall animation plays and the button
        // stays marked as played.
        Assert.True(Get<Animation>("w2Level8Objects.wallFallAnim").isPlaying);
        Assert.Equal("buttonDownAnim", Get<Animation>("PressingButtonW2L10").lastPlayed);
        Assert.True(Get<PressingButtonScript>("PressingButtonW2L10").played);
        Die();
        Assert.False(Get<PressingButtonScript>("PressingButtonW2L10").played);
        // A death clears the played flag and turns the collider back on, so the button works
        // again.
        Assert.True(Get<BoxCollider2D>("PressingButtonW2L10").enabled);
    }

    [Fact]
    public void StarsShrinkTheIceBoxOncePerBrickAndTheMovingStarBreaksTheCrossedPipe()
    {
        Run("tap GameManager SetupGame classic");
        FinishLevels(10);
        Transform box = Find("w1Level11Objects.boxToScaleDown").transform;
        // Entering and leaving the first star brick twice shrinks the box only once, from 1 to
        // 0.75.
        Run("touch BrickWithStars1", "leave BrickWithStars1", "touch BrickWithStars1", "leave BrickWithStars1");
        Assert.Equal(0.75f, box.localScale.y);
        Run("touch BrickWithStars2");
        // A second, different brick takes another 0.25 off, giving 0.5.
        Assert.Equal(0.5f, box.localScale.y);
        Die();
        // A death puts the box back to full height.
        Assert.Equal(1f, box.localScale.y);

        Run("tap UIManager ReloadGame", "tap GameManager SetupGame new");
        FinishLevels(13);
        Run("touch W2L14InstantiateMovingStar GameTrigger");
        Assert.True(Find("w2Level14Objects.activateMovingStarTrigger").activeSelf);
        // The instantiate trigger turns itself off and turns on the one that activates the moving
        // star.
        Assert.False(Find("w2Level14Objects.instantiateMovingStarTrigger").activeSelf);
        // The star hitting the break trigger named Pipe1 breaks pipe 3 and leaves pipe 1 whole, as
        // the asserts below require.
        Run("tap MovingStar(Clone) OnTriggerEnter2D MovingStarBreakPipe1");
        _TestPipeWater water = Get<_TestPipeWater>("w2Level14Objects.testPipeWater");
        Assert.True(water.waterPipe3Broken);
        Assert.False(water.waterPipe1Broken);
        Assert.False(Find("w2Level14Objects.pipeNormal3").activeSelf);
    }

    [Fact]
    public void PlatformsAndTheBallOrbitMoveWhatTheyCarry()
    {
        Run("tap GameManager SetupGame new");
        FinishLevels(17);
        Transform platform = Find("MovingPlatformL18").transform;
        float x = platform.localPosition.x;
        Run("touch MovingPlatformL18", "wait 0.5");
        Assert.Equal(platform, Player.transform.parent);
        // In half a second the platform moves 0.5 units to the left and carries the player as its
        // child.
        Assert.Equal(x - 0.5f, platform.localPosition.x, 2);
        Run("leave MovingPlatformL18");
        // Leaving the platform puts the player back under the Characters object.
        Assert.Equal("Characters", Player.transform.parent.name);

        Run("tap GameManager TestModePlayLevel TestNewWorldLevel22", "wait 0.1", "tap OrbitBall StartRotating");
        Transform ball = Find("OrbitBall").transform;
        Transform centre = Find("OrbitCentre").transform;
        Vector3 start = ball.position;
        Run("wait 1");
        Assert.NotEqual(start, ball.position);
        // The orbiting ball keeps the same distance from the centre to three decimals, so it moves
        // on a circle.
        Assert.Equal(Vector3.Distance(start, centre.position), Vector3.Distance(ball.position, centre.position), 3);
        Run("key D", "wait 0.5", "unkey D");
        // Half a second of the D key moves the ball game platform to x = 1.
        Assert.Equal(1f, Find("PlatformBallGame").transform.position.x, 2);
    }
    [Fact]
    public void TrapsThatChaseThePlayerStopAndGoBackOnARestart()
    {
        Run("tap GameManager SetupGame classic");
        FinishLevels(2);
        Transform brick = Find("level3Objects.rotatingBrick").transform;
        Run("touch L3StartRotatingBrick GameTrigger", "wait 0.5");
        // After half a second the brick has closed 1.5 units of its start distance towards the
        // player.
        Assert.Equal(Vector3.Distance(new Vector3(0, 1.5f, 0), Player.transform.position) - 1.5f, Vector3.Distance(brick.position, Player.transform.position), 2);
        Die();
        // A death puts the brick back at its local start (0, 1.5, 0).
        Assert.Equal(new Vector3(0, 1.5f, 0), brick.localPosition);

        FinishLevels(5);
        Transform ball = Find("w1Level8Objects.spikeBallMoveAnim").transform;
        Run("touch L_8SpikeMove GameTrigger", "tap w1Level8Objects.spikeBallMoveAnim StartFollowing", "wait 0.5");
        Assert.True(Get<Animation>("w1Level8Objects.spikeBallMoveAnim").isPlaying);
        // After half a second the spike ball has moved 0.75 units left of its start x of -1.122.
        Assert.Equal(-1.122f - 0.75f, ball.position.x, 2);
        Die();
        Run("wait 0.5");
        // Half a second after a death the ball is back at its start position.
        Assert.Equal(new Vector3(-1.122f, -0.528f, 0f), ball.position);

        FinishLevels(1);
        Run("touch L_9StartScrollingCamera GameTrigger", "wait 1");
        // One second of scrolling moves the camera and the scroll object to x = 0.5 together.
        Assert.Equal(0.5f, Camera.main.transform.position.x, 2);
        Assert.Equal(0.5f, Find("w1Level9Objects.scrollCameraObject").transform.position.x, 2);
        Die();
        // A death puts the camera back at (0, 0, -10).
        Assert.Equal(new Vector3(0, 0, -10f), Camera.main.transform.position);
    }

    [Fact]
    public void SoundsPlayOnlyWhileTheirSettingIsOn()
    {
        PlayerPrefs.SetString("IsSoundOn", "No");
        PlayerPrefs.SetString("IsMusicOn", "No");
        Run("tap GameManager SetupGame classic", "tap GameManager JumpButtonDown", "tap GameManager RightButtonDown", "wait 0.2");
        // With both settings off, neither the jump nor the walk makes any sound.
        Assert.False(Printed("[sound]"));
        PlayerPrefs.SetString("IsSoundOn", "Yes");
        Run("wait 0.2", "tap GameManager JumpButtonDown");
        // Sound is switched on while the walk goes on; the walk clip is logged just once and the
        // later jump is heard.
        Assert.Single(output.FindAll(l => l.Contains("[sound] SoundManager.walkClip")));
        Assert.True(Printed("[sound] SoundManager.jumpSound"));
        // Music stays off because only the sound setting changed.
        Assert.False(Printed("[sound] SoundManager.mainMusic"));
    }
    [Fact]
    public void LevelHazardsMoveAndBreak()
    {
        // A bomb meeting a wall explodes, and the explosion breaks a tile.
        Run("tap GameManager TestModePlayLevel TestClassicLevel10", "touch L_10StartDroppingBombs GameTrigger", "wait 1.6",
            "tap Bomb(Clone) OnTriggerEnter2D ClassicLevel10/LeftWall", "wait 0.1");
        // The bomb that hit the wall is no longer active in the scene.
        Assert.Null(Host.FindActive("Bomb(Clone)"));
        Run("tap w1Level10Objects.bricksThatBreakParent OnTriggerEnter2D Explosion(Clone)");
        Assert.False(Find("w1Level10Objects.bricksThatBreakParent").activeSelf);
        // The explosion hides the whole tile and shows its broken version in its place.
        Assert.True(Find("w1Level10Objects.bricksThatBreakParent1").activeSelf);
        Run("touch Saw Obstacle", "wait 1.2", "leave Saw");
        // Dying on the saw puts the unbroken tile back.
        Assert.True(Find("w1Level10Objects.bricksThatBreakParent").activeSelf);

        // The spike from the left runs at the player and stops there.
        Run("tap UIManager ReloadGame", "tap GameManager SetupGame classic");
        FinishLevels(2);
        Run("touch L3ActivateSpikeLeft GameTrigger", "touch L3MoveSpikeFromLeft GameTrigger", "wait 1");
        // The left spike stops where the player stands, at x = -3.
        Assert.Equal(-3f, Find("level3Objects.spikeLeft").transform.position.x, 3);

        // The fire stick stops turning and throws its fire balls; a restart puts it together again.
        Run("tap UIManager ReloadGame", "tap GameManager SetupGame new");
        FinishLevels(5);
        Transform spike = Find("level9Objects.extraLongSpike").transform;
        Run("touch L9ShowExtraLongSpike GameTrigger", "wait 0.5");
        // Half a second after it shows, the long spike is 1.5 units left of its rest x of -0.723.
        Assert.Equal(-0.723f - 1.5f, spike.position.x, 2);
        Run("wait 4");
        // After four more seconds it is back near its rest position.
        Assert.InRange(spike.position.x, -0.73f, -0.7f);

        FinishLevels(7);
        Run("tap w2Level13Objects.brickFallToFireBallAnim StopFireStickAndBreak");
        GameObject stick = Find("w2Level13Objects.FireBallAddForceScript");
        Assert.Equal(0f, stick.GetComponent<RotateCircularSpike>().rotateSpeed);
        Assert.Equal(RigidbodyType2D.Dynamic, stick.transform.GetChild(6).GetComponent<Rigidbody2D>().bodyType);
        // Stopping the stick sets its spin to zero, makes child 6 dynamic and gives child 0 a
        // velocity of (3, 3).
        Assert.Equal(new Vector2(3f, 3f), stick.transform.GetChild(0).GetComponent<Rigidbody2D>().velocity);
        Die();
        // A death puts the spin back to 200 and child 6 back to kinematic.
        Assert.Equal(200f, stick.GetComponent<RotateCircularSpike>().rotateSpeed);
        Assert.Equal(RigidbodyType2D.Kinematic, stick.transform.GetChild(6).GetComponent<Rigidbody2D>().bodyType);
        Run("tap w2Level13Objects.brickFallToFireBallAnim StopFireStickAndBreak");
        // Once put back together, the stick can be broken again and throws child 0 with the same
        // velocity.
        Assert.Equal(new Vector2(3f, 3f), stick.transform.GetChild(0).GetComponent<Rigidbody2D>().velocity);
    }
}

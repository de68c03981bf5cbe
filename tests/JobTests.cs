/*
 * Checks the game end to end. Each fact starts from GameTest's fresh launch and sends player
 * commands through Run: tap a method, touch or leave an object, wait some seconds, or set a field.
 * It then reads the result from the host.Show state line, from objects found by name, from
 * component fields and from printed lines. Later levels are reached by repeating "touch Finish"
 * and "wait 0.1", so n repeats from level 1 land on level n+1.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>One short test for each thing the game does, named after it.</summary>
public class JobTests : GameTest
{
    /// <summary>
    /// The PlayerPrefs folder is new, so these are the values the first launch writes: level 1,
    /// sound and music on, the menu in front of a hidden player, fifteen lives and the first
    /// character selected.
    /// </summary>
    [Fact]
    public void Launch()
    {
        Assert.Equal(1, PlayerPrefs.GetInt("LevelOfPlayer"));
        Assert.Equal("Yes", PlayerPrefs.GetString("IsSoundOn"));
        Assert.Equal("Yes", PlayerPrefs.GetString("IsMusicOn"));
        string state = host.Show();
        Assert.Contains("screens=[MainMenu]", state);
        Assert.Contains("player=Character1(hidden)", state);
        Assert.True(Find("LivesBar15").activeSelf);
        // Transform enumerates only as a non-generic IEnumerable, so Cast comes before counting
        // the bar's active children.
        Assert.Equal(15, Find("LivesBar15").transform.Cast<Transform>().Count(t => t.gameObject.activeSelf));
        Assert.Equal("Selected", Get<Text>("CharacterEntry0/SelectButton/Text").text);
        Assert.Equal("1", Get<Text>("LevelOfPlayerText").text);
        Assert.True(Printed("[ad] Heyzap started"));
        Assert.True(Printed("[ad] HZVideoAd available"));
    }

    [Fact]
    public void StartAWorld()
    {
        // The SetupGame argument "new" shows as world=newWorld. The player starts at (-3, 0, 0),
        // the spawn point later tests expect after a death or a finished level.
        Run("tap GameManager SetupGame new");
        string state = host.Show();
        Assert.Contains("world=newWorld level=1", state);
        Assert.Contains("running=True", state);
        Assert.Contains("screens=[Gameplay]", state);
        Assert.Contains("player=Character1(-3, 0, 0)", state);
        Assert.Equal("1", Get<Text>("LevelNumberText").text);
        Assert.True(Find("NewWorldLevel1").activeInHierarchy);
        Assert.True(Printed("[sound] SoundManager.mainMusic (loop)"));
    }

    [Fact]
    public void MoveWithTheButtons()
    {
        Run("tap GameManager SetupGame classic", "tap GameManager RightButtonDown", "wait 0.5");
        // From x = -3, half a second of holding right ends between -2 and -1.8, a ground speed of
        // about 2 to 2.4 units per second.
        Assert.InRange(Player.transform.position.x, -2f, -1.8f);
        // A positive x scale means the player faces right, and 0.1 s of holding left turns it
        // negative.
        Assert.True(Player.transform.localScale.x > 0);
        Assert.True(Printed("[sound] SoundManager.walkClip (loop)"));
        Run("tap GameManager RightButtonUp", "tap GameManager LeftButtonDown", "wait 0.1");
        Assert.True(Player.transform.localScale.x < 0);
        Run("tap GameManager LeftButtonUp", "tap GameManager JumpButtonDown");
        Assert.Equal(4.5f, Player.GetComponent<Rigidbody2D>().velocity.y);
        Assert.True(Printed("[sound] SoundManager.jumpSound"));
        Run("tap GameManager JumpButtonUp", "tap GameManager CrouchButtonDown", "wait 0.05");
        Assert.True(Player.crouchBoxCollider.enabled);
        Assert.False(Player.normalBoxCollider.enabled);
    }

    [Fact]
    public void OtherControlModes()
    {
        // Ice: the speed builds up slowly and the player slides on after letting go.
        Run("tap GameManager SetupGame classic", "touch L_12SetOnIce GameTrigger", "tap GameManager RightButtonDown", "wait 0.2");
        Assert.True(Player.onIce);
        Assert.InRange(Player.transform.position.x, -2.95f, -2.8f);
        Run("tap GameManager RightButtonUp");
        float released = Player.transform.position.x;
        Run("wait 0.3");
        Assert.True(Player.transform.position.x > released + 0.1f);

        // Under water: a stroke, then the drifting sink comes back.
        Run("tap GameManager TestModePlayLevel TestClassicLevel6", "tap GameManager JumpButtonDown");
        Assert.Equal(PlayerManager.CurrentControls.underWater, Player.currentControls);
        Assert.Equal(1.2f, Player.GetComponent<Rigidbody2D>().velocity.y);
        Assert.Equal(0.5f, Player.GetComponent<ConstantForce2D>().force.y);
        Run("tap GameManager JumpButtonUp", "wait 0.4");
        Assert.Equal(-0.4f, Player.GetComponent<ConstantForce2D>().force.y);

        // Submarine: it flies up while jump is held and drops bombs.
        Run("touch SubmarineDock Submarine", "tap GameManager JumpButtonDown", "wait 0.5", "tap GameManager JumpButtonUp");
        Assert.Equal(PlayerManager.CurrentControls.submarine, Player.currentControls);
        Assert.InRange(Player.transform.position.y, 0.7f, 0.8f);
        Assert.Equal(28.7f, Player.transform.eulerAngles.z, 1);
        Run("wait 1.1");
        Assert.Equal(1, Find("Bombs").transform.childCount);

        // Wings: they hover, and glide down once jump is let go in the air.
        Run("touch W2L21GetWings GameTrigger", "tap GameManager JumpButtonDown", "wait 0.5", "tap GameManager JumpButtonUp");
        Assert.Equal(PlayerManager.CurrentControls.wings, Player.currentControls);
        // After release, the height falls by 0.6 in 0.5 s, a glide of 1.2 units per second.
        float top = Player.transform.position.y;
        Run("wait 0.5");
        Assert.Equal(top - 0.6f, Player.transform.position.y, 2);
    }

    [Fact]
    public void Oxygen()
    {
        // Two seconds away from the breathing place leave oxygen at 0.8, which fits a drain of 0.1
        // per second from a full 1. The bar's fill shows the same value.
        Run("tap GameManager TestModePlayLevel TestClassicLevel6", "wait 0.1", "touch L_6PlaceToBreathe1", "leave L_6PlaceToBreathe1", "wait 2");
        PlayerOxygenBar oxygen = Player.GetComponent<PlayerOxygenBar>();
        Assert.Equal(0.8f, oxygen.oxygenLeft, 2);
        Assert.Equal(0.8f, Get<Image>("OxygenBar").fillAmount, 2);
        Run("touch L_6PlaceToBreathe1", "wait 12");
        Assert.Equal(1f, oxygen.oxygenLeft);
        Assert.Equal(15, LivesManager.instance.currentLives);
        // At 0.1 per second a full bar lasts 10 s, so 10.1 s just passes the limit: the game ends
        // for lack of oxygen and one life is lost.
        Run("leave L_6PlaceToBreathe1", "wait 10.1");
        Assert.True(Printed("[analytics] Game Over type=No oxygen"));
        Assert.Equal(14, LivesManager.instance.currentLives);
    }

    [Fact]
    public void DieAndComeBack()
    {
        // One finish reaches level 2, and this trigger starts its spikes. The animation is kept so
        // the reset after death can be checked on it.
        Run("tap GameManager SetupGame classic", "touch Finish", "wait 0.1", "touch L2TakeOutTheSpikes GameTrigger");
        Animation spikes = Get<Animation>("level2Objects.spikeBrick3Anim");
        Assert.True(spikes.isPlaying);
        // 0.2 s after the saw, the life is already gone. The player is flung and spun, the camera
        // shakes, and the sound and analytics lines are printed.
        Run("tap GameManager RightButtonDown", "wait 0.3", "tap GameManager RightButtonUp", "touch Saw Obstacle", "wait 0.2");
        Assert.Equal(14, LivesManager.instance.currentLives);
        Assert.NotEqual(Vector2.zero, Player.GetComponent<Rigidbody2D>().velocity);
        Assert.NotEqual(0f, Player.transform.eulerAngles.z);
        Assert.True(Camera.main.GetComponent<CameraShake>().shakeDuration > 0);
        Assert.True(Printed("[sound] SoundManager.dieDound"));
        Assert.True(Printed("[analytics] Game Over type=Colliding Obstacle"));
        // One second after the hit, the same level restarts: the player is back at spawn, the
        // spikes have stopped and their trigger is active again.
        Run("wait 0.8");
        Assert.Contains("level=2 lives=14 running=True", host.Show());
        Assert.Equal(new Vector3(-3f, 0, 0), Player.transform.position);
        Assert.False(spikes.isPlaying);
        Assert.True(Find("level2Objects.spikeBrick3Trigger").activeSelf);
    }

    [Fact]
    public void AdsBetweenDeaths()
    {
        // This hit is the third death since SetupGame. One second later the CommercialBreak shows;
        // a second after that the video ad plays, with time stopped under Pause until ResumeGame.
        Run("tap GameManager SetupGame classic");
        Die();
        Die();
        Run("touch Saw Obstacle", "wait 1");
        Assert.True(Find("CommercialBreak").activeSelf);
        Run("wait 1");
        Assert.True(Printed("[ad] HZVideoAd show"));
        Assert.Contains("running=True gameOver=False timeScale=0 screens=[Gameplay,Pause]", host.Show());
        Run("tap UIManager ResumeGame");
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void GameOverAndContinue()
    {
        Run("tap GameManager ResetGame", "wait 0.1", "tap GameManager SetupGame classic");
        // Fifteen deaths use up the fifteen lives. Die's resume step gets past the ad pauses, so
        // the loop ends on the game over screen.
        for (int i = 0; i < 15; i++)
            Die();
        Assert.Contains("lives=0 running=False gameOver=True timeScale=0 screens=[GameOver]", host.Show());
        Assert.True(Find("ContinueButton").activeSelf);
        // Continue reports a completed rewarded ad. After 1.1 s the game runs again with fifteen
        // lives and one continue counted.
        Run("tap GameOver OnClickContinue");
        Assert.True(Printed("[ad] HZIncentivizedAd incentivized_result_complete"));
        Run("wait 1.1");
        Assert.Contains("lives=15 running=True gameOver=False timeScale=1 screens=[Gameplay]", host.Show());
        Assert.Equal(1, UIManager._instance.timeUsedContinue);
    }

    [Fact]
    public void FinishALevel()
    {
        // One finish plus 0.1 s moves to level 2: the text updates, the player returns to spawn,
        // the level objects swap and the level is saved.
        Run("tap GameManager SetupGame classic", "touch Finish", "wait 0.1");
        Assert.Contains("level=2", host.Show());
        Assert.Equal("2", Get<Text>("LevelNumberText").text);
        Assert.Equal(new Vector3(-3f, 0, 0), Player.transform.position);
        Assert.True(Find("ClassicLevel2").activeInHierarchy);
        Assert.False(Find("ClassicLevel1").activeSelf);
        Assert.Equal(2, PlayerPrefs.GetInt("LevelOfPlayer"));
    }

    [Fact]
    public void LevelTraps()
    {
        Run("tap GameManager SetupGame new");
        // Four finishes reach level 5 of the new world. A death there turns the ground spikes
        // trigger back on.
        for (int i = 0; i < 4; i++)
            Run("touch Finish", "wait 0.1");
        Run("touch L10GroundSpikes GameTrigger");
        Assert.True(Get<Animation>("level10Objects.groundSpike7").isPlaying);
        Die();
        Assert.True(Find("level10Objects.groundSpikesTrigger").activeSelf);
        // Three more finishes reach level 8. That trigger turns itself off when it fires, and
        // ReloadGame stops both animations and turns it back on.
        for (int i = 0; i < 3; i++)
            Run("touch Finish", "wait 0.1");
        Run("touch W2L8SpikeFromRightSide GameTrigger");
        Assert.True(Get<Animation>("w2Level8Objects.spikeFromRightSide").isPlaying);
        Assert.False(Find("w2Level8Objects.spikeFromRightSideTrigger").activeSelf);
        Run("tap w2Level8Objects.wallFallAnim PlaySpikeLeftToRight");
        Assert.True(Get<Animation>("w2Level8Objects.ballWithSpikeAnim").isPlaying);
        Run("tap UIManager ReloadGame");
        Assert.False(Get<Animation>("w2Level8Objects.spikeFromRightSide").isPlaying);
        Assert.True(Find("w2Level8Objects.spikeFromRightSideTrigger").activeSelf);
        Assert.False(Find("w2Level8Objects.ballWithSpikeAnim").GetComponent<Animation>().isPlaying);
    }

    [Fact]
    public void HazardsThatRunByThemselves()
    {
        Run("tap GameManager SetupGame new");
        // Eighteen finishes reach level 19, whose ball generator animates without a trigger. At
        // level 20, five seconds add exactly one ball.
        for (int i = 0; i < 18; i++)
            Run("touch Finish", "wait 0.1");
        Assert.True(Find("w2Level19Objects.ballGenerator").GetComponentInChildren<Animation>().isPlaying);
        Run("touch Finish", "wait 0.1");
        int balls = Find("w2Level20Objects.ballGenerator").transform.childCount;
        Run("wait 5");
        Assert.Equal(balls + 1, Find("w2Level20Objects.ballGenerator").transform.childCount);

        Run("tap UIManager ReloadGame", "tap GameManager SetupGame classic");
        for (int i = 0; i < 6; i++)
            Run("touch Finish", "wait 0.1");
        // Six finishes reach classic level 7. 1.1 s after the trigger the cannon holds one bullet,
        // which moves within 0.2 s.
        Run("touch L_7StartShootingCannon GameTrigger", "wait 1.1");
        GameObject cannon = Find("level7NewObjects.cannon");
        Assert.Equal(1, cannon.transform.childCount);
        CannonBulletScript bullet = cannon.GetComponentInChildren<CannonBulletScript>();
        float y = bullet.transform.position.y;
        Run("wait 0.2");
        Assert.NotEqual(y, bullet.transform.position.y);
        // A brick stops the rising bullet, and it does not slide right afterwards.
        Run("tap CannonBullet(Clone) OnTriggerEnter2D PongBrick2");
        Vector3 stopped = bullet.transform.position;
        Run("wait 1.5");
        Assert.Equal(stopped, bullet.transform.position);
        Run("touch CannonBullet(Clone)", "wait 1");
        Assert.Contains("level=7 lives=14 running=True", host.Show());
    }

    [Fact]
    public void PlatformsWaterAndOtherLevelParts()
    {
        Run("tap GameManager SetupGame classic");
        // At classic level 13, standing on the moving platform makes it the player's parent, so
        // the player rides along. Leaving returns the player to Characters.
        for (int i = 0; i < 12; i++)
            Run("touch Finish", "wait 0.1");
        Run("touch w1Level13Objects.w1L13PlatMove", "wait 1");
        GameObject platform = Find("w1Level13Objects.w1L13PlatMove");
        Assert.Equal(platform.transform, Player.transform.parent);
        Assert.Equal(new Vector3(-1f, 1.5f, 0), platform.transform.position);
        Run("leave w1Level13Objects.w1L13PlatMove");
        Assert.Equal("Characters", Player.transform.parent.name);

        Run("tap UIManager ReloadGame", "tap GameManager SetupGame new");
        // At new-world level 14, touching the pipe spawns one water object within 0.6 s.
        for (int i = 0; i < 13; i++)
            Run("touch Finish", "wait 0.1");
        Run("touch W2L14WaterFromPipe2", "wait 0.6");
        Assert.Equal(1, Find("w2Level14Objects.testPipeWater").transform.childCount);
    }

    [Fact]
    public void ChooseACharacter()
    {
        // Index 3 is locked: the popup appears and the saved selection stays 0. Index 1 is
        // Character2, whose sprite then fills the life icons.
        Run("tap CharacterSelection SelectACharacter 3");
        Assert.True(Find("InfoPopupUnlockCharacters").activeSelf);
        Assert.Equal(0, PlayerPrefs.GetInt("SelectedCharacter"));
        Run("tap CharacterSelection SelectACharacter 1");
        Assert.Equal("Character2", GameManager.instance.player.name);
        Assert.Equal("Selected", Get<Text>("CharacterEntry1/SelectButton/Text").text);
        Assert.Equal("Select", Get<Text>("CharacterEntry0/SelectButton/Text").text);
        Assert.Equal("LivesManager.character2Sprite", Get<Image>("LivesBar15/Life1").sprite.name);
        // After a relaunch the choice is read back from PlayerPrefs, and its button is faded to
        // 0.5 alpha.
        Relaunch();
        Assert.Equal("Character2", GameManager.instance.player.name);
        Assert.Equal(0.5f, Get<CanvasGroup>("CharacterEntry1/SelectButton").alpha);
    }

    [Fact]
    public void LivesBar()
    {
        Run("tap GameManager SetupGame classic");
        Die();
        Assert.False(Find("LivesBar15/Life15").activeSelf);
        Assert.True(Find("LivesBar15/Life14").activeSelf);
        // With RemoveAds saved as Yes, the lives rise to 30 and the 30-icon bar replaces the
        // 15-icon one.
        PlayerPrefs.SetString("RemoveAds", "Yes");
        Run("tap LivesManager UpdateLivesAfterIAP");
        Assert.Equal(30, LivesManager.instance.currentLives);
        Assert.True(Find("LivesBar30").activeSelf);
        Assert.False(Find("LivesBar15").activeSelf);
    }

    [Fact]
    public void PlayerStats()
    {
        Run("tap GameManager SetupGame classic", "touch Finish", "wait 0.1");
        Assert.Equal("2", Get<Text>("LevelOfPlayerText").text);
        Assert.Equal("0", Get<Text>("BestStageText").text);
        Run("tap GameStatsScript DeleteAllPlayerPrefs");
        Assert.False(PlayerPrefs.HasKey("LevelOfPlayer"));
    }

    [Fact]
    public void Promo()
    {
        // The constructor's launch is the first, so the popup stays hidden on the second launch
        // and shows on the third.
        Relaunch();
        Assert.False(Find("HIAPopUp").activeSelf);
        Relaunch();
        Assert.True(Find("HIAPopUp").activeSelf);
        Run("wait 0.1");
        Assert.Equal("Idle", Get<Animator>("GoToStoreButton").state);
        Run("tap HIAPopUp SendToStore");
        Assert.True(Printed("[url] https://play.google.com/store/apps/details?id=com.examplestudio.heroinadventures"));
        Assert.Equal("Rest", Get<Animator>("GoToStoreButton").state);
    }

    [Fact]
    public void EndOfTheWorlds()
    {
        Run("tap GameManager SetupGame classic");
        // Fifteen finishes reach the last classic level. Its trigger moves the player onto the
        // teleportPosRate marker, and 1.1 s later the rate request is logged.
        for (int i = 0; i < 15; i++)
            Run("touch Finish", "wait 0.1");
        Run("touch W1LEndTeleportEndRate GameTrigger");
        Assert.Equal(Find("w1LevelEndObjects.teleportPosRate").transform.position, Player.transform.position);
        Assert.True(Get<Animation>("w1LevelEndObjects.spikeRateAnim").isPlaying);
        Run("wait 1.1");
        Assert.True(Printed("[analytics] Rate Button Clicked type=From Game"));

        Run("tap GameManager ReloadGame", "tap GameManager SetupGame new");
        for (int i = 0; i < 23; i++)
            Run("touch Finish", "wait 0.1");
        string text = GameManager.instance.endText.text;
        Run("tap EndButtons SelfDestruct", "wait 0.3");
        // xUnit's StartsWith takes the expected start first. So this checks that the current text
        // is a shorter prefix of the full text, erased from its end.
        Assert.StartsWith(GameManager.instance.endText.text, text);
        Assert.True(GameManager.instance.endText.text.Length < text.Length);
        // After 1.5 s more, the error text replaces it and TopBricks is empty. Four seconds later
        // a message starting "You w" shows.
        Run("wait 1.5");
        Assert.Equal("Error!!!", GameManager.instance.endText.text);
        Assert.Equal(0, Find("TopBricks").transform.childCount);
        Run("wait 4");
        Assert.StartsWith("You w", GameManager.instance.endText.text);
    }

    [Fact]
    public void Share()
    {
        Run("tap GameManager SetupGame classic", "tap NativeShare StartTakingScreenshot");
        // The sharing character is shown only while the screenshot is taken. 0.1 s later, 123.png
        // is in the test's data folder and the share extras are printed.
        Assert.True(Find("CharacterForSharing").activeSelf);
        Run("wait 0.1");
        byte[] png = File.ReadAllBytes(Path.Combine(folder, "123.png"));
        // The first four bytes must match the start of the PNG signature.
        Assert.Equal(new byte[] { 137, 80, 78, 71 }, png.Take(4).ToArray());
        Assert.True(Printed("EXTRA_TEXT=I Reached Level 1 in "));
        Assert.True(Printed("EXTRA_STREAM=file://" + folder + "/123.png"));
        Assert.False(Find("CharacterForSharing").activeSelf);
    }

    [Fact]
    public void BackToTheMenuAndReset()
    {
        Run("tap GameManager SetupGame new", "touch Finish", "wait 0.1");
        Die();
        Run("tap UIManager ReloadGame");
        // ReloadGame returns to the menu with level 1, full lives and the camera at its start,
        // while the world stays newWorld.
        Assert.Contains("world=newWorld level=1 lives=15 running=False gameOver=False timeScale=1 screens=[MainMenu] player=Character1(hidden)", host.Show());
        Assert.True(Find("ClassicLevel1").activeInHierarchy);
        Assert.Equal(new Vector3(0, 0, -10f), Camera.main.transform.position);
        GameManager before = GameManager.instance;
        Run("tap GameManager ResetGame", "wait 0.1");
        // ResetGame makes a new GameManager, yet exactly one object carries HeyzapTest afterwards.
        Assert.NotSame(before, GameManager.instance);
        Assert.Single(StandIn.Engine.Objects, o => o.GetComponent<HeyzapTest>() != null);
    }

    [Fact]
    public void Pause()
    {
        Run("tap GameManager SetupGame classic", "tap UIManager PauseGame");
        Assert.Contains("timeScale=0 screens=[Gameplay,Pause]", host.Show());
        Run("tap UIManager ResumeGame");
        Assert.Contains("timeScale=1 screens=[Gameplay]", host.Show());
        // With the override on, an application pause mutes audio and stops time, and unpausing
        // restores both.
        Run("set GameManager usePauseOverride true", "tap GameManager OnApplicationPause true");
        Assert.Equal(0f, AudioListener.volume);
        Assert.Equal(0f, Time.timeScale);
        Run("tap GameManager OnApplicationPause false");
        Assert.Equal(1f, AudioListener.volume);
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void TestMode()
    {
        Run("tap GameManager TestModePlayLevel TestClassicLevel10");
        Assert.Contains("world=classic level=10", host.Show());
        Assert.Equal(PlayerManager.CurrentControls.submarine, Player.currentControls);
        Assert.Equal(new Vector3(-3f, 0, 0), Player.transform.position);
        // With testModeOn, sixteen deaths, one more than the lives, neither end the game nor show
        // an ad.
        Run("set GameManager testModeOn true");
        for (int i = 0; i < 16; i++)
            Die();
        Assert.True(GameManager.instance.gameRunning);
        Assert.False(Printed("[ad] HZVideoAd show"));
    }

    [Fact]
    public void OnScreenHelpers()
    {
        Run("tap GameManager SetupGame classic", "wait 0.2");
        Assert.Contains(" fps)]", host.Show());
        Assert.Equal(5, Get<SpriteRenderer>("Character1/Body").sortingOrder);
        Run("tap GameManager TestModePlayLevel TestClassicLevel6", "wait 0.1");
        Assert.True(Find("OxygenBar").activeSelf);
        // Only x is compared, to whole units: -3 at 1920 / 17.7778, about 108 canvas units per
        // world unit, gives -324.
        Assert.Equal(new Vector3(-3f / 17.7778f * 1920, 0.42f / 10 * 1080, 0).x, Find("OxygenBar").transform.localPosition.x, 0);
        Camera.main.GetComponent<CameraShake>().shakeDuration = 0.5f;
        Run("wait 0.1");
        // A set shakeDuration moves the camera, and after the 0.5 s it is back at (0, 0, -10).
        Assert.NotEqual(new Vector3(0, 0, -10f), Camera.main.transform.position);
        Run("wait 0.5");
        Assert.Equal(new Vector3(0, 0, -10f), Camera.main.transform.position);
    }
}

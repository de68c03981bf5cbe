/*
 * Runs a level-based platformer: it tracks which child of the active world parent is the current
 * level, places the player on each level's spawn point (that level's first child), and handles
 * death, restarts, continues, character choice and an end sequence. Play begins when SetupGame or
 * TestModePlayLevel points allLevels at one world and shows a level; LoadNextLevel then advances
 * currentLevel. GameOveGameManager counts deaths, takes a life, and either restarts the level
 * after a delay or hands off to HeyzapTest, whose ad callbacks call back into RestartAtSameLevel
 * or ResetLevel. currentLevel, allLevels and player are read by all the level methods, so they
 * must be set before any of them runs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GameManager : MonoBehaviour
{
    /// <summary>
    /// Chooses which world parent allLevels points at; AnimationTriggerManager.ResetAll also
    /// receives it alongside a level index.
    /// </summary>
    public enum World { classic, newWorld };
    public static GameManager instance;
    /// <summary>
    /// Zero-based index into allLevels' children; the on-screen number is this plus one, so index 0
    /// shows 1.
    /// </summary>
    public int currentLevel;
    public Transform classicWorldParent, newWorldParent;
    /// <summary>
    /// Parent whose children are the levels in play order; SetupGame and TestModePlayLevel repoint
    /// it at classicWorldParent or newWorldParent, and every lookup by currentLevel goes through
    /// it.
    /// </summary>
    public Transform allLevels;
    /// <summary>
    /// The active character's transform; SetActiveCharacter swaps it among character1 to
    /// character6.
    /// </summary>
    public Transform player;
    /// <summary>
    /// Cached PlayerManager of player that the button handlers forward to; SetActiveCharacter
    /// refreshes it, while the other methods call GetComponent on player directly.
    /// </summary>
    public PlayerManager playerManager;

    public Transform character1, character2, character3, character4, character5, character6;

    public Vector3 startPosition;
    public Transform lastLevelTopBricksParent, UsedBricksParent;
    public GameObject shakeText;

    public bool isGameOver;
    public GameObject allHealthImageParent;
    public bool gameRunning;
    public bool canPlay10LivesMode;
    public string gameMode;
    public GameObject canvas;
    public GameObject referenceImages;
    public GameObject continueButton;
    /// <summary>
    /// Deaths since the last full restart; GameOveGameManager offers an ad on each multiple of
    /// three.
    /// </summary>
    public int noOfTimesDieBeforeWatchingAd;

    private int currentLives = 10;
    public Text levelNumberText;
    public GameObject explosionPrefab;
    public World currentWorld = World.classic;
    public bool dontResetCamera;
    public bool isWatchingAd;

    public bool editModeOn;
    public bool testModeOn;

	public UIAnchor oxygenBarImage;

    /// <summary>
    /// When true, ads are offered even if the RemoveAds preference is Yes.
    /// </summary>
    public bool showAdsOnAllDevices;

    public List<int> showInterstitalAdsIndex;
    public bool usedContinueButton;

    /// <summary>
    /// Text that HideEndText erases and that ShowEndTextError and ShowFinalText type out.
    /// </summary>
    public TextMesh endText;
    private int numDestroyedBlocks;
    string errorStr = "Error!!!";
    string finalText = "You were not supposed to be still alive. \nThis is just the start\nNew Levels next week.....";

    /// <summary>
    /// Takes the first active child of allLevels as the starting level, leaving currentLevel
    /// unchanged if none is active, then picks a start mode. testModeOn is checked before
    /// editModeOn, so with both set, test mode wins; only edit mode skips the main menu and leaves
    /// the player as placed, while the other two hide the player until SetupGame or
    /// TestModePlayLevel activates it.
    /// </summary>
    private void Awake()
    {
        instance = this;
        for (int x = 0; x < allLevels.childCount; x++)
        {
            if (allLevels.GetChild(x).gameObject.activeSelf == true)
            {
                currentLevel = x;
                break;
            }
        }
		// AnimationTriggerManager.instance must already be assigned when this Awake runs, or this
		// call throws.
		AnimationTriggerManager.instance.SetPlayer (player);
        isWatchingAd = false;
        canvas.SetActive(true);
        levelNumberText.text = "1";

        if (testModeOn)
        {
            gameRunning = true;
            canvas.SetActive(true);
            player.gameObject.SetActive(false);
        }

        else if (editModeOn)
        {
            gameRunning = true;
            canvas.SetActive(true);
            UIManager._instance.ToggleMainMenuScreen(false);
            UIManager._instance.SetGameplayScreen(true);
        }
        else
        {
            gameRunning = false;
            canvas.SetActive(true);
            player.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Spaces out the promo popup with a launch counter. The first launch seeds TimesPlayed at 4;
    /// each later launch adds one, and once it has reached 5 the popup is shown and the counter
    /// drops to 1. Example: launch 1 stores 4, launch 2 raises it to 5, launch 3 shows the popup
    /// and stores 1, launches 4 to 7 climb back to 5, and launch 8 shows it again. Counting stops
    /// once TimesPromoShown reaches 2.
    /// </summary>
    private void Start()
    {
        //if first time
        if (PlayerPrefs.HasKey("HasPlayedBefore"))
        {
            PlayerPrefs.SetString("HasPlayedBefore", "true");
        }
        else
        {
            PlayerPrefs.SetString("HasPlayedBefore", "false");
        }

        if (!PlayerPrefs.HasKey("TimesPlayed"))
        {
            PlayerPrefs.SetInt("TimesPlayed", 4);
            PlayerPrefs.SetInt("TimesPromoShown", 0);
            PlayerPrefs.Save();
        }
        else
        {
            //have played before
            if (PlayerPrefs.GetInt("TimesPromoShown") < 2)
            {
                if(PlayerPrefs.GetInt("TimesPlayed") >= 5)
                {
                    UIManager._instance.ShowHIAPopup();
                    PlayerPrefs.SetInt("TimesPlayed", 1);
                }
                else
                {
                    PlayerPrefs.SetInt("TimesPlayed", PlayerPrefs.GetInt("TimesPlayed") + 1);
                }
                PlayerPrefs.Save();
            }
        }

        Debug.Log(PlayerPrefs.GetInt("TimesPlayed"));
        Debug.Log(PlayerPrefs.GetInt("TimesPromoShown"));

        
    }

    /// <summary>
    /// Raises the count that Start compares against 2; after two showings Start no longer counts
    /// launches.
    /// </summary>
    public void IncrementTimesPromoShown()
    {
        PlayerPrefs.SetInt("TimesPromoShown", PlayerPrefs.GetInt("TimesPromoShown") + 1);
        
    }

    /// <summary>
    /// Returns to the pre-game state without reloading the scene: lives refilled, later levels in
    /// both worlds reset and hidden, the classic world's first level shown, the player hidden, the
    /// death counter cleared and the camera put back at the origin.
    /// </summary>
    public void RestartGameFromStart()
    {
        // Stops any death shake still running.
        Camera.main.GetComponent<CameraShake>().shakeDuration = 0f;

        SoundManager._instance.StopPlayingMainMusic();

        LivesManager.instance.SetLivesToMax();

        player.GetComponent<PlayerManager>().ResetPlayer();
        player.GetComponent<PlayerManager>().onIce = false;

        // Starts at 1 because child 0 of the classic world is shown again below; these loops don't
        // reset level 0's triggers.
        for (int x = 1; x < classicWorldParent.transform.childCount; x++)
        {
            AnimationTriggerManager.instance.ResetAll(x, World.classic);
            classicWorldParent.transform.GetChild(x).gameObject.SetActive(false);
        }
        for (int y = 1; y < newWorldParent.transform.childCount; y++)
        {
            AnimationTriggerManager.instance.ResetAll(y, World.newWorld);
            newWorldParent.transform.GetChild(y).gameObject.SetActive(false);
        }

        AnimationTriggerManager.instance.HideArrow();
        player.GetComponent<PlayerManager>().SwitchControls(PlayerManager.CurrentControls.normal);

        classicWorldParent.transform.GetChild(0).gameObject.SetActive(true);
        classicWorldParent.gameObject.SetActive(true);
        newWorldParent.gameObject.SetActive(false);


        isWatchingAd = false;
        gameRunning = false;
        canvas.SetActive(true);
        player.gameObject.SetActive(false);

        currentLevel = 0;
        levelNumberText.text = "1";

		// Calls UIManager's Start directly to rerun its setup, since Unity calls Start only once
		// per object.
		UIManager._instance.Start ();
        noOfTimesDieBeforeWatchingAd = 0;
        Camera.main.transform.position = new Vector3(0, 0, -10f);
    }

	/// <summary>
	/// Hides all six characters and makes one the player: ids 0 to 4 select character1 to
	/// character5, and any other id, negative ones included, selects character6. The chosen
	/// character stays hidden here until SetupGame activates it; the oxygen bar and
	/// AnimationTriggerManager are re-pointed so they follow it.
	/// </summary>
	public void SetActiveCharacter(int _id)
	{
		character1.gameObject.SetActive (false);
		character2.gameObject.SetActive (false);
        character3.gameObject.SetActive(false);
        character4.gameObject.SetActive(false);
        character5.gameObject.SetActive (false);
		character6.gameObject.SetActive (false);

        LivesManager.instance.SetLivesSprite(_id);

        if (_id == 0) {
			player = character1;
		} else if (_id == 1) {
			player = character2;
		}
        else if (_id == 2)
        {
            player = character3;
        }
        else if (_id == 3)
        {
            player = character4;
        }
        else if (_id == 4)
        {
            player = character5;
        }
        else
        {
            player = character6;
        }

        playerManager = player.GetComponent<PlayerManager>();
        oxygenBarImage.objectToFollow = player;
		AnimationTriggerManager.instance.SetPlayer (player);
	}

    /// <summary>
    /// Any type other than exactly classic selects the new world. allLevels switches to the chosen
    /// world, so later level methods work on it, and play begins at its level 0.
    /// </summary>
    public void SetupGame(string type)
    {
        UIManager._instance.StartGame();
        player.gameObject.SetActive(true);
        if (type == "classic")
        {
            currentWorld = World.classic;
            allLevels = classicWorldParent;
            newWorldParent.gameObject.SetActive(false);
        }
        else
        {
            currentWorld = World.newWorld;
            allLevels = newWorldParent;
            classicWorldParent.gameObject.SetActive(false);
        }
        currentLevel = 0;
        allLevels.GetChild(currentLevel).gameObject.SetActive(true);
        allLevels.gameObject.SetActive(true);
		// The spawn position is applied both before and after ResetPlayer, so the player ends on
		// the spawn point whatever ResetPlayer does to its position.
		player.transform.position = allLevels.GetChild (currentLevel).transform.GetChild (0).transform.position;
		player.GetComponent<PlayerManager> ().ResetPlayer ();
		player.transform.position = allLevels.GetChild(currentLevel).transform.GetChild(0).transform.position;
    }


    /// <summary>
    /// Works once: the flag is cleared on first use, so later clicks do nothing until something
    /// sets it again.
    /// </summary>
    public void OnClick10LivesMode()
    {
        if (canPlay10LivesMode)
        {
            UIManager._instance.GoToMainGameplayScreenFromMainMenuScreen();
            canPlay10LivesMode = false;
        }
        else
        {

        }

    }

    public void OnClick1LifeMode()
    {

        UIManager._instance.GoToMainGameplayScreenFromMainMenuScreen();
        currentLives = 1;
    }

    /// <summary>
    /// Shows the level after the current one without advancing currentLevel, and moves that level's
    /// spawn point to the player's current x, keeping its y and z, so the player enters at the same
    /// horizontal spot; the moved spawn point stays where it was put.
    /// </summary>
    public void W1L78ShowNextLevel()
    {
        allLevels.GetChild(currentLevel).gameObject.SetActive(false);
        allLevels.GetChild(currentLevel + 1).gameObject.SetActive(true);

        allLevels.GetChild(currentLevel + 1).GetChild(0).position = new Vector3(player.transform.position.x, allLevels.GetChild(currentLevel + 1).GetChild(0).position.y, allLevels.GetChild(currentLevel + 1).GetChild(0).position.z);

        player.position = allLevels.GetChild(currentLevel + 1).GetChild(0).position;
    }

    /// <summary>
    /// Takes a zero-based index, so 4 shows 5 on screen; it doesn't show or hide any level.
    /// </summary>
    public void SetCurrentLevel(int _levelNum)
    {
        currentLevel = _levelNum;
        levelNumberText.text = (currentLevel + 1).ToString();
    }
    /// <summary>
    /// Hides the current level, advances currentLevel and shows the next one with the player on its
    /// spawn point. The world checks run after the increment, so they refer to the level being
    /// entered: in the classic world, entering index 5 switches to underwater controls, 6 sets
    /// oxygen to 0.45, 8 lines its spawn x up with the player, and 10 clears bombs; in the new
    /// world, entering 13 turns on water.
    /// </summary>
    public void LoadNextLevel()
    {
        // Restores the player's parent to PlayerManager.realParent first; a child of the level
        // hidden below would be deactivated along with it.
        player.transform.SetParent(player.GetComponent<PlayerManager>().realParent);
        if (currentLevel > allLevels.childCount)
        {
        }
        else
        {
            dontResetCamera = false;

            player.GetComponent<DropBombs>().StopDroppingBombs();
            allLevels.GetChild(currentLevel).gameObject.SetActive(false);
            Debug.Log("FGDFGDFGDFGDFGDFg:" + currentLevel);
            currentLevel++;

            if (currentWorld == World.classic && currentLevel == 8)
            {
                allLevels.GetChild(currentLevel).GetChild(0).position = new Vector3(player.transform.position.x, allLevels.GetChild(currentLevel).GetChild(0).position.y, allLevels.GetChild(currentLevel).GetChild(0).position.z);
            }

            if (currentWorld == World.classic)
            {
                // Only index 5 falls in this range.
                if (currentLevel > 4 && currentLevel < 6)
                {
                    player.GetComponent<PlayerManager>().SwitchControls(PlayerManager.CurrentControls.underWater);
                }
                if (currentLevel == 10)
                {
                    player.GetComponent<DropBombs>().DestroyBombsAndExplosions();
                }
                if(currentLevel == 6)
                {
                    player.GetComponent<PlayerOxygenBar>().SetOxygen(0.45f);
                }
            }
            levelNumberText.text = (currentLevel + 1).ToString();
            allLevels.GetChild(currentLevel).gameObject.SetActive(true);
            player.position = allLevels.GetChild(currentLevel).GetChild(0).position;
            // Each advance also raises the persistent player-level stat.
            GameStatsScript._instance.IncrementLevelOfPlayer();
            Camera.main.GetComponent<CameraShake>().shakeDuration = 0f;

            if (currentWorld == World.newWorld && currentLevel == 13)
            {
                AnimationTriggerManager.instance.ActivateWater();
            }
        }
    }

    /// <summary>
    /// Called by HeyzapTest's ad callbacks and by its no-ad fallback; it restarts the current
    /// level.
    /// </summary>
    public void InterstitialNotAvailableRestartGame()
    {
        RestartAtSameLevel();
    }

    /// <summary>
    /// Handles a death: counts it, takes a life, shakes the camera for the given duration, stops
    /// the music and marks the game over. With ads on and lives left, deaths 3, 6, 9 and so on
    /// outside test mode ask HeyzapTest for a video ad, whose display or failure restarts the
    /// level; other deaths restart after 0.8 seconds. With no lives left the game-over screen
    /// starts, and with ads on, time is frozen 1.2 seconds later.
    /// </summary>
    public void GameOveGameManager(float _shakeDuration)
    {
        noOfTimesDieBeforeWatchingAd += 1;
        LivesManager.instance.Decrement1Life();
        Camera.main.GetComponent<CameraShake>().shakeDuration = _shakeDuration;

        SoundManager._instance.StopPlayingMainMusic();
        SoundManager._instance.PlayCharacterActionClip(SoundManager._instance.dieDound);

        isGameOver = true; 
        gameRunning = false;
        // Cancels a final message still pending from StartFallingBricks so it isn't typed after a
        // death.
        CancelInvoke("ShowFinalTextLater");
        continueButton.SetActive(true);

        // Ads apply unless RemoveAds is stored as Yes, and always when showAdsOnAllDevices is set.
        if ((PlayerPrefs.GetString("RemoveAds") != "Yes") || showAdsOnAllDevices)
        {
            //if lives are left then show ad else game over
            if (LivesManager.instance.CheckIfLivesLeft() == true)
            {

                // The counter was already raised above, so the first ad comes on the third death.
                if (noOfTimesDieBeforeWatchingAd % 3 == 0 && !testModeOn)
                {
                    Debug.Log("Show AD");
                    HeyzapTest.instance.ShowVideoAdLater();
                }
                else
                {
                    Invoke("RestartAtSameLevel", 0.8f);
                }
            }
            else
            {
                continueButton.SetActive(true);

                UIManager._instance.StartGameOver();
                // Delayed so the game-over UI can start before scaled time stops; ResetGame and
                // PauseOverride set the scale back to 1.
                Invoke("SetTimescaleToZero", 1.2f);

            }

        }
        else
        {
            //ads removed: restart if lives are left else game over
            if (LivesManager.instance.CheckIfLivesLeft() == true)
            {
                Invoke("RestartAtSameLevel", 0.8f);
            }
            else
            {
                // In this branch the continue button is hidden at game over, unlike the ads
                // branch.
                continueButton.SetActive(false);
                UIManager._instance.StartGameOver();
            }

        }

    }

    public void SetTimescaleToZero()
    {
        Time.timeScale = 0f;
    }

    /// <summary>
    /// Ends the game without the death handling: no life is taken, no ad or restart is scheduled,
    /// and the continue button is hidden.
    /// </summary>
    public void GameOverW2EndLevel()
    {
        isGameOver = true;
        CancelInvoke("ShowFinalTextLater");
        continueButton.SetActive(false);
        UIManager._instance.StartGameOver();
    }

    /// <summary>
    /// Puts the player back on the current level's spawn point after a death: the level's triggers
    /// are reset, music restarts, the player is reset and the game is marked running. Lives stay as
    /// they are, unlike ResetLevel.
    /// </summary>
    public void RestartAtSameLevel()
    {
        // W1L78ShowNextLevel can show index 8 while currentLevel is still 7, so restarting here
        // hides level 8 again, aligns its spawn x with the player, resets its triggers and
        // restores underwater controls. The position set in this block is replaced below by level
        // 7's own spawn point.
        if (currentWorld == World.classic && currentLevel==7)
        {
            player.GetComponent<PlayerManager>().SwitchControls(PlayerManager.CurrentControls.underWater);
            allLevels.GetChild(currentLevel).gameObject.SetActive(true);
            allLevels.GetChild(currentLevel + 1).gameObject.SetActive(false);

            allLevels.GetChild(currentLevel + 1).GetChild(0).position = new Vector3(player.transform.position.x, allLevels.GetChild(currentLevel + 1).GetChild(0).position.y, allLevels.GetChild(currentLevel + 1).GetChild(0).position.z);

            player.position = allLevels.GetChild(currentLevel + 1).GetChild(0).position;

            dontResetCamera = false;

            AnimationTriggerManager.instance.ResetAll(currentLevel + 1, currentWorld);
        }

        dontResetCamera = false;
        Camera.main.GetComponent<CameraShake>().shakeDuration = 0f;


        AnimationTriggerManager.instance.ResetAll(currentLevel, currentWorld);

        SoundManager._instance.StartPlayingMainMusic();

        player.GetComponent<PlayerManager>().ResetPlayer();
        player.position = allLevels.GetChild(currentLevel).GetChild(0).position;


        Debug.Log(allLevels.GetChild(currentLevel).name);

        // Hides NativeShare's sharing character before play resumes.
        NativeShare._instance.characterForSharing.SetActive(false);

        isGameOver = false;
        gameRunning = true;

        UIManager._instance.SetGameplayScreen(true);

    }

    /// <summary>
    /// Spawn point of the current level, which is that level's first child.
    /// </summary>
    public Vector3 GetCharacterStartPos()
    {
        return allLevels.GetChild(currentLevel).GetChild(0).position;
    }

    /// <summary>
    /// Used after a rewarded continue through HeyzapTest.DelayInReward: it restarts the current
    /// level like RestartAtSameLevel, but also refills lives to the maximum and closes the
    /// game-over screen.
    /// </summary>
    public void ResetLevel()
    {


        if (currentWorld == World.classic && currentLevel == 7)
        {
            player.GetComponent<PlayerManager>().SwitchControls(PlayerManager.CurrentControls.underWater);
            allLevels.GetChild(currentLevel).gameObject.SetActive(true);
            allLevels.GetChild(currentLevel + 1).gameObject.SetActive(false);

            allLevels.GetChild(currentLevel + 1).GetChild(0).position = new Vector3(player.transform.position.x, allLevels.GetChild(currentLevel + 1).GetChild(0).position.y, allLevels.GetChild(currentLevel + 1).GetChild(0).position.z);

            player.position = allLevels.GetChild(currentLevel + 1).GetChild(0).position;

            dontResetCamera = false;

            AnimationTriggerManager.instance.ResetAll(currentLevel + 1, currentWorld);
        }

        dontResetCamera = false;
        LivesManager.instance.SetLivesToMax();

        player.position = allLevels.GetChild(currentLevel).GetChild(0).position;
        Camera.main.GetComponent<CameraShake>().shakeDuration = 0f;

        AnimationTriggerManager.instance.ResetAll(currentLevel, currentWorld);

       

        SoundManager._instance.StartPlayingMainMusic();

        // Position is applied again after ResetPlayer, so the player ends on the spawn point.
        player.GetComponent<PlayerManager>().ResetPlayer();
        player.position = allLevels.GetChild(currentLevel).GetChild(0).position;

        UIManager._instance.ToggleGameOverScreen(false);
        UIManager._instance.SetGameplayScreen(true);


        isGameOver = false;
        gameRunning = true;
    }

    /// <summary>
    /// Starts the end sequence: bricks under lastLevelTopBricksParent fall one by one while endText
    /// is erased and replaced with the error text, under a long, light camera shake.
    /// </summary>
    public void SelfDestruct()
    {
        StartCoroutine(StartFallingBricks());
        StartCoroutine(HideEndText());
        Camera.main.GetComponent<CameraShake>().shakeDuration = 1000f;
        Camera.main.GetComponent<CameraShake>().shakeAmount = 0.02f;
    }

    /// <summary>
    /// Erases endText one character every 0.01 seconds, then starts ShowEndTextError once it is
    /// empty. endText must hold at least one character when this starts, since removing from an
    /// empty string throws.
    /// </summary>
    public IEnumerator HideEndText()
    {
        while (true)
        {
            string tempStr = endText.text;
            tempStr = tempStr.Remove(tempStr.Length - 1);
            endText.text = tempStr;
            if (tempStr.Length == 0)
            {
                StartCoroutine(ShowEndTextError());
                break;
            }
            else
            {
                yield return new WaitForSeconds(0.01f);
            }
        }
    }

    /// <summary>
    /// Types errorStr one more character every 0.1 seconds, starting from its first character, and
    /// stops once the whole string is shown; errorStr must not be empty.
    /// </summary>
    public IEnumerator ShowEndTextError()
    {
        int length = 1;
        while (true)
        {
            string tempStr = errorStr.Substring(0, length);
            endText.text = tempStr;
            if (tempStr.Length == errorStr.Length)
            {
                break;
            }
            else
            {
                length++;
                yield return new WaitForSeconds(0.1f);
            }
        }
    }

    /// <summary>
    /// Same typing effect for finalText, at 0.15 seconds per character.
    /// </summary>
    public IEnumerator ShowFinalText()
    {
        int length = 1;
        while (true)
        {
            string tempStr = finalText.Substring(0, length);
            endText.text = tempStr;
            if (tempStr.Length == finalText.Length)
            {
                break;
            }
            else
            {
                length++;
                yield return new WaitForSeconds(0.15f);
            }
        }
    }


    /// <summary>
    /// Every 0.1 seconds picks a random remaining brick, makes its Rigidbody2D dynamic so physics
    /// lets it fall, and moves it under UsedBricksParent so it can't be picked again, shrinking the
    /// pool by one. Random.Range with int bounds excludes the upper bound, so r is a valid index
    /// while a brick remains; the parent must have at least one child when this starts.
    /// </summary>
    public IEnumerator StartFallingBricks()
    {
        while (true)
        {
            int r = UnityEngine.Random.Range(0, lastLevelTopBricksParent.transform.childCount);
            lastLevelTopBricksParent.GetChild(r).GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Dynamic;
            lastLevelTopBricksParent.GetChild(r).SetParent(UsedBricksParent);
            numDestroyedBlocks++;
            if (lastLevelTopBricksParent.childCount == 0)
            {
                // If the player has died by the time the last brick falls, the final message is
                // skipped; otherwise it is typed after 4 seconds, and GameOveGameManager or
                // GameOverW2EndLevel can still cancel it in that window.
                if(isGameOver) { yield break; }
                Invoke("ShowFinalTextLater", 4f);
                break;
            }

            yield return new WaitForSeconds(0.1f);
        }
    }

    public void ShowFinalTextLater()
    { 
        StartCoroutine(ShowFinalText());
    }

    /// <summary>
    /// Starts a level picked from a test button whose TestLevelsData gives the world, zero-based
    /// level index and control scheme. Unlike SetupGame it doesn't reset the player, and the level
    /// is switched off then on, so an already active level gets OnDisable then OnEnable on its
    /// components.
    /// </summary>
    public void TestModePlayLevel(Button button)
    {
        TestLevelsData data = button.GetComponent<TestLevelsData>();

        UIManager._instance.StartGame();
        player.gameObject.SetActive(true);
        if (data.world == World.classic)
        {
            currentWorld = World.classic;
            allLevels = classicWorldParent;
            newWorldParent.gameObject.SetActive(false);
        }
        else
        {
            currentWorld = World.newWorld;
            allLevels = newWorldParent;
            classicWorldParent.gameObject.SetActive(false);
        }
        currentLevel = data.levelNum;
        allLevels.gameObject.SetActive(true);

        dontResetCamera = false;

        player.GetComponent<DropBombs>().StopDroppingBombs();
        allLevels.GetChild(currentLevel).gameObject.SetActive(false);

        player.GetComponent<PlayerManager>().SwitchControls(data.controls);

        levelNumberText.text = (currentLevel + 1).ToString();
        allLevels.GetChild(currentLevel).gameObject.SetActive(true);
        player.position = allLevels.GetChild(currentLevel).GetChild(0).position;
    }

    #region ButtonReferences
    /// <summary>
    /// Forward on-screen button presses to the cached playerManager, so they follow whichever
    /// character SetActiveCharacter last chose.
    /// </summary>
    public void LeftButtonDown()
    {
        playerManager.LeftButtonDown();
    }

    public void LeftButtonUp()
    {
        playerManager.LeftButtonUp();
    }

    public void RightButtonDown()
    {
        playerManager.RightButtonDown();
    }

    public void RightButtonUp()
    {
        playerManager.RightButtonUp();
    }

    public void JumpButtonDown()
    {
        playerManager.JumpButtonDown();
    }

    public void JumpButtonUp()
    {
        playerManager.JumpButtonUp();
    }

    public void CrouchButtonDown()
    {
        playerManager.CrouchButtonDown();
    }

    public void CrouchButtonUp()
    {
        playerManager.CrouchButtonUp();
    }
    #endregion

    /// <summary>
    /// When false, OnApplicationPause ignores pause events.
    /// </summary>
    public bool usePauseOverride = false;

    /// <summary>
    /// Static, so it is shared by all GameManager instances and outlives scene reloads; it holds
    /// the last state PauseOverride applied.
    /// </summary>
    static bool _isPaused = false;
    
    // use the override for OnApplicationPause
    void OnApplicationPause(bool isPaused)
    {
        if (!usePauseOverride) return;
        // Skips events that repeat the state already applied.
        if (isPaused == _isPaused)
            return;
        
        if (usePauseOverride)
        {
            PauseOverride(isPaused);
        }
    }
    
    /// <summary>
    /// Mutes all audio and freezes scaled time on pause; on resume it sets volume and time scale to
    /// 1, not to whatever they were before.
    /// </summary>
    public static void PauseOverride(bool pause)
    {
        // cache the current paused state
        _isPaused = pause;
        
        // mute the audio listener
        AudioListener.volume = (pause) ? 0 : 1;
        
        // pause the game
        Time.timeScale = (pause) ? 0 : 1;
    }

    /// <summary>
    /// Time scale is global and kept across scene loads, so it is set back to 1 before scene 0
    /// reloads; otherwise a frozen game-over would stay frozen.
    /// </summary>
    public void ResetGame()
    {
        Time.timeScale = 1f;
        SceneManager.LoadScene(0);
    }
}

/*
 * Each toggle method switches exactly one panel, and the others chain them into screen states.
 * Start sets the menu state, StartGame swaps the menu for gameplay and sets the GameManager run
 * flags, and StartGameOver swaps gameplay for the game-over screen. Pausing works through
 * Time.timeScale, and the stats texts are copied from GameStatsScript on request.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows and hides the UI panels; other scripts reach it through UIManager._instance.
/// </summary>
public class UIManager : MonoBehaviour
{
    /// <summary>
    /// Awake assigns this with no check, so if several instances exist, the last one to wake wins.
    /// It stays null until an Awake has run.
    /// </summary>
    public static UIManager _instance;

    public GameObject mainMenuScreen;
    public GameObject gameplayScreen;
    public GameOverScreen gameOverScreen;
    public GameObject loadingScreen;
    public GameObject commercialBreakPanel;
    public GameObject infoPopupUnlockCharacters;
    public GameObject pausePanel;
    public GameObject genericMessagePanel;
    public Text genericMessageText;

    public Text levelOfPlayerText;
    public Text totalExperienceText;
    public Text bestStageText;

    public HIAPromoScript hiaPromoScript;

    public int timeUsedContinue;

    void Awake()
    {
        _instance = this;
    }

    /// <summary>
    /// The menu state: main menu on, every other panel off. GameManager.RestartGameFromStart calls
    /// it again to put the menu back.
    /// </summary>
    public void Start()
    {
        ToggleMainMenuScreen(true);
        SetGameplayScreen(false);
        // Because the game-over screen is switched off here, switching it on later runs
        // GameOverScreen.OnEnable again.
        ToggleGameOverScreen(false);
        ToggleLoadingScreen(false);
        ToggleCommericalBreakPanel(false);
        ToggleInfoPopupUnlockCharacters(false);
        pausePanel.SetActive(false);
        HideGenericMessage();
    }

    public void StartGame()
    {
        ToggleMainMenuScreen(false);
        SetGameplayScreen(true);
        // Music starts only if the stored music setting is "Yes", as SoundManager checks that
        // itself.
        GameManager.instance.isGameOver = false;
        GameManager.instance.gameRunning = true;
        SoundManager._instance.StartPlayingMainMusic();
    }

    public void GoToMainGameplayScreenFromMainMenuScreen()
    {
        GameManager.instance.SetupGame("classic");
    }

    public void ToggleMainMenuScreen(bool isOn)
    {
        mainMenuScreen.SetActive(isOn);
    }

    public void SetGameplayScreen(bool isOn)
    {
        gameplayScreen.SetActive(isOn);
    }

    public void ToggleGameOverScreen(bool isOn)
    {
        gameOverScreen.gameObject.SetActive(isOn);
    }

    public void ToggleLoadingScreen(bool isOn)
    {
        loadingScreen.SetActive(isOn);
    }

    public void ToggleCommericalBreakPanel(bool isOn)
    {
        commercialBreakPanel.SetActive(isOn);
    }

    public void ToggleInfoPopupUnlockCharacters(bool isOn)
    {
        infoPopupUnlockCharacters.SetActive(isOn);
    }

    public void StartGameOver()
    {
        SetGameplayScreen(false);
        // Enabling the game-over screen runs its OnEnable. Once noOfChancesLeftToUseContinue has
        // dropped to 0, that hides the continue button.
        ToggleGameOverScreen(true);
    }

    public void ShowAGenericMessage(string message)
    {
        genericMessageText.text = message;
        genericMessagePanel.SetActive(true);
    }

    public void HideGenericMessage()
    {
        genericMessagePanel.SetActive(false);
    }

    /// <summary>
    /// Time stands still under the pause panel until its resume button is pressed.
    /// </summary>
    public void PauseGame()
    {
        pausePanel.SetActive(true);
        // With timeScale at 0, Time.deltaTime is 0. Every Update in these scripts that scales its
        // motion by it stops: the oxygen drain, the scrolling, the rotations and the moves.
        Time.timeScale = 0f;
    }

    public void ResumeGame()
    {
        pausePanel.SetActive(false);
        // This always sets the scale to 1, whatever it was before the pause.
        Time.timeScale = 1f;
    }

    public void ReloadGame()
    {
        GameManager.instance.RestartGameFromStart();
    }

    public void ShowHIAPopup()
    {
        hiaPromoScript.ToggleHIAPopUp(true);
        GameManager.instance.IncrementTimesPromoShown();
    }

    public void UpdateStatsTextsOnUI()
    {
        // The values are copied when this is called, so the texts show stale numbers until it is
        // called again after the stats change.
        levelOfPlayerText.text = GameStatsScript._instance.levelOfPlayer.ToString();
        totalExperienceText.text = GameStatsScript._instance.totalExperienceGained.ToString();
        bestStageText.text = GameStatsScript._instance.bestStageUnlocked.ToString();
    }
}

/*
 * Keeps three player stats, level, experience and best stage, in PlayerPrefs and mirrors them in
 * public fields for the UI. Start seeds defaults on the first run; each Increment method raises a
 * field, writes it back, then calls UpdateStats, which rereads all three and asks UIManager to
 * refresh its texts.
 */
using UnityEngine;

public class GameStatsScript : MonoBehaviour
{
    public static GameStatsScript _instance;

    public int levelOfPlayer;
    public int totalExperienceGained;
    public int bestStageUnlocked;

    private void Awake()
    {
        _instance = this;
    }

    /// <summary>
    /// Wipes every stored key, ad and promo settings included; defaults are seeded again only when
    /// a Start runs afterward.
    /// </summary>
    public void DeleteAllPlayerPrefs()
    {
        PlayerPrefs.DeleteAll();
    }

    /// <summary>
    /// The marker key reads as an empty string when absent, so only a run without it seeds
    /// defaults: level 1, zero experience and stage, sound and music on.
    /// </summary>
    void Start()
    {
        // Check if Player plays for first time
        if (PlayerPrefs.GetString("DidPlayedForFirstTimeAlready") != "Yes")
        {
            PlayerPrefs.SetString("DidPlayedForFirstTimeAlready", "Yes");
            //Write codes here which will be executed only once at time of installing the game
            PlayerPrefs.SetInt("LevelOfPlayer", 1);
            PlayerPrefs.SetInt("TotalExperienceGained", 0);
            PlayerPrefs.SetInt("BestStageUnlocked", 0);

            PlayerPrefs.SetString("IsSoundOn", "Yes");
            PlayerPrefs.SetString("IsMusicOn", "Yes");
        }


        UpdateStats();
    }

    public void UpdateStats()
    {
        levelOfPlayer = PlayerPrefs.GetInt("LevelOfPlayer");
        totalExperienceGained = PlayerPrefs.GetInt("TotalExperienceGained");
        bestStageUnlocked = PlayerPrefs.GetInt("BestStageUnlocked");

        UIManager._instance.UpdateStatsTextsOnUI();
    }

    public void IncrementLevelOfPlayer()
    {
        levelOfPlayer++;
        PlayerPrefs.SetInt("LevelOfPlayer", levelOfPlayer);

        UpdateStats();
    }

    public void IncrementTotalExperienceGained()
    {
        totalExperienceGained++;
        PlayerPrefs.SetInt("TotalExperienceGained", totalExperienceGained);

        UpdateStats();
    }

    public void IncrementBestStageUnlocked()
    {
        bestStageUnlocked++;
        PlayerPrefs.SetInt("BestStageUnlocked", bestStageUnlocked);

        UpdateStats();
    }
}

/*
 * Wraps the Heyzap ads SDK: one persistent instance starts it, registers display listeners for
 * rewarded, interstitial and video ads, and fetches them. After a death GameManager calls
 * ShowVideoAdLater; with no video ready it falls back to an interstitial and then to a plain
 * restart, and both ad kinds restart the level as soon as they show. A rewarded ad gets a
 * five-second check that reports it unavailable if no show or failure callback arrived, and a
 * completed reward resumes play through DelayInReward and GameManager.ResetLevel.
 */
using Heyzap;
using System;
using UnityEngine;

public class HeyzapTest : MonoBehaviour
{
    public static HeyzapTest instance;

    static HZInterstitialAd.AdDisplayListener interstitialListener;
    static HZVideoAd.AdDisplayListener videoListener;

    bool callBacksReceived;

    /// <summary>
    /// The first instance survives scene loads; any later copy, such as one in a reloaded scene,
    /// destroys its own game object.
    /// </summary>
    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
            DontDestroyOnLoad(this);
        }
        else
        {
            Destroy(this.gameObject);
        }
    }

    // Use this for initialization
    void Start()
    {
        HeyzapAds.ShowDebugLogs();
        InitHeyzap();

    }

    void InitHeyzap()
    {
        HeyzapAds.Start("YOUR_HEYZAP_PUBLISHER_ID", HeyzapAds.FLAG_NO_OPTIONS);

        // Rewarded listener: show and failed set callBacksReceived so the five-second check stays
        // quiet.
        HZIncentivizedAd.AdDisplayListener _listener = new HZIncentivizedAd.AdDisplayListener
        ((string adState, string adTag) =>
        {
            if (adState.Equals("show"))
            {
                callBacksReceived = true;
            }
            if (adState.Equals("hide"))
            {
            }
            if (adState.Equals("click"))
            {
            }
            if (adState.Equals("failed"))
            {
                callBacksReceived = true;

                ShowAdNotAvailable();
            }
            if (adState.Equals("available"))
            {
            }
            if (adState.Equals("fetch_failed"))
            {
            }
            if (adState.Equals("incentivized_result_complete"))
            {
                // Invoke runs on scaled time, so the time scale is restored first; while frozen,
                // DelayInReward would never fire.
                Time.timeScale = 1f;

                Debug.Log("Heyzap Rewarded ad incentivized_result_complete");
                Invoke("DelayInReward", 1f);
            }
            if (adState.Equals("incentivized_result_incomplete"))
            {
                UIManager._instance.ShowAGenericMessage("Something went wrong. You might have cancelled the video Ad or there was a network issue");

                UIManager._instance.ToggleLoadingScreen(false);
                UIManager._instance.ToggleGameOverScreen(true);
                // Adds one to the continue chances left on the game-over screen, since no reward
                // was earned.
                UIManager._instance.gameOverScreen.noOfChancesLeftToUseContinue++;
            }
            if (adState.Equals("audio_starting"))
            {
            }
            if (adState.Equals("audio_finished"))
            {
            }

        });
        HZIncentivizedAd.SetDisplayListener(_listener);

        HZInterstitialAd.AdDisplayListener _listenerI = new HZInterstitialAd.AdDisplayListener
        ((string adState, string adTag) =>
        {
            // The level is restarted beneath the ad, then UIManager.PauseGame is called while it
            // plays.
            if (adState.Equals("show"))
            {
                GameManager.instance.InterstitialNotAvailableRestartGame();
                UIManager._instance.ToggleCommericalBreakPanel(false);
                UIManager._instance.PauseGame();
            }
            if (adState.Equals("hide"))
            {

            }
            if (adState.Equals("click"))
            {

            }
            if (adState.Equals("failed"))
            {
                // Time scale is restored before the fallback restart, since a game-over may have
                // frozen it.
                Time.timeScale = 1f;

                UIManager._instance.ToggleCommericalBreakPanel(false);
                GameManager.instance.InterstitialNotAvailableRestartGame();
            }
            if (adState.Equals("available"))
            {
            }
            if (adState.Equals("fetch_failed"))
            {
            }
            if (adState.Equals("audio_starting"))
            {
            }
            if (adState.Equals("audio_finished"))
            {
            }

        });
        HZInterstitialAd.SetDisplayListener(_listenerI);

        HZIncentivizedAd.Fetch();

        // Handles the same states the same way as the interstitial listener.
        HZVideoAd.AdDisplayListener _listenerVideo = new HZVideoAd.AdDisplayListener
         ((string adState, string adTag) =>
         {
             if (adState.Equals("show"))
             {
                 GameManager.instance.InterstitialNotAvailableRestartGame();
                 UIManager._instance.ToggleCommericalBreakPanel(false);
                 UIManager._instance.PauseGame();
             }
             if (adState.Equals("hide"))
             {

             }
             if (adState.Equals("click"))
             {

             }
             if (adState.Equals("failed"))
             {
                 Time.timeScale = 1f;

                 UIManager._instance.ToggleCommericalBreakPanel(false);
                 GameManager.instance.InterstitialNotAvailableRestartGame();
             }
             if (adState.Equals("available"))
             {
             }
             if (adState.Equals("fetch_failed"))
             {
             }
             if (adState.Equals("audio_starting"))
             {
             }
             if (adState.Equals("audio_finished"))
             {
             }

         });
        HZVideoAd.SetDisplayListener(_listenerVideo);
        HZIncentivizedAd.Fetch();
        HZVideoAd.Fetch();
    }

    /// <summary>
    /// Resets callBacksReceived and the single pending check before showing, so a check from an
    /// earlier attempt can't fire against this one.
    /// </summary>
    public void ShowRewardedVideo()
    {
        if (HZIncentivizedAd.IsAvailable())
        {
            callBacksReceived = false;
            CancelInvoke("CheckIfAnyCallBacksReceived");
            Invoke("CheckIfAnyCallBacksReceived", 5f);
            HZIncentivizedAd.Show();
        }
        else
        {
            ShowAdNotAvailable();
        }
    }

    /// <summary>
    /// Waits 0.8 seconds of scaled time before trying.
    /// </summary>
    public void ShowInterstitialLater()
    {
        Invoke("ShowInterstitial", 0.8f);
    }

    public void ShowInterstitial()
    {
        if (HZInterstitialAd.IsAvailable())
        {
            UIManager._instance.ToggleCommericalBreakPanel(true);
            Invoke("FinallyShowInterstitial", 1f);

        }
        else
        {
            GameManager.instance.InterstitialNotAvailableRestartGame();
        }
    }

    public void ShowVideoAdLater()
    {
        Invoke("ShowVideoAd", 0.8f);
    }

    /// <summary>
    /// Shows the commercial-break panel and the video one second later; with no video ready it
    /// falls through to ShowInterstitial, which restarts the level if no interstitial is ready
    /// either.
    /// </summary>
    public void ShowVideoAd()
    {
        if (HZVideoAd.IsAvailable())
        {
            UIManager._instance.ToggleCommericalBreakPanel(true);
            Invoke("FinallyShowVideoAD", 1f);
        }

        else
        {
            ShowInterstitial();
            Debug.Log("Video Ad not available");
        }
    }

    public void FinallyShowVideoAD()
    {
        HZVideoAd.Show();
    }

    public void FinallyShowInterstitial()
    {
        HZInterstitialAd.Show();
    }

    /// <summary>
    /// Runs five seconds after ShowRewardedVideo; if neither show nor failed arrived, the ad is
    /// treated as unavailable.
    /// </summary>
    public void CheckIfAnyCallBacksReceived()
    {
        if (callBacksReceived == false)
        {
            ShowAdNotAvailable();
        }
    }

    /// <summary>
    /// Shows the not-available message, drops the loading screen and returns to the game-over
    /// screen.
    /// </summary>
    public void ShowAdNotAvailable()
    {
        UIManager._instance.ShowAGenericMessage("Sorry, Video is not available currently. Please check your network connection or try again later.");
        UIManager._instance.ToggleLoadingScreen(false);
        UIManager._instance.ToggleGameOverScreen(true);
    }

    /// <summary>
    /// Completes a rewarded continue: resumes time, closes the loading and game-over screens,
    /// records a used continue and restarts the current level with lives refilled.
    /// </summary>
    void DelayInReward()
    {
        Time.timeScale = 1f;
        UIManager._instance.ToggleLoadingScreen(false);
        UIManager._instance.ToggleGameOverScreen(false);
        UIManager._instance.timeUsedContinue = 1;
        GameManager.instance.ResetLevel();
    }
}

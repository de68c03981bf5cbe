using UnityEngine;

/// <summary>
/// The game-over screen. Its continue button plays a rewarded ad, and is offered only while a
/// chance to use it is left.
/// </summary>
public class GameOverScreen : MonoBehaviour
{
    public int noOfChancesLeftToUseContinue = 1;

    void OnEnable()
    {
        if (noOfChancesLeftToUseContinue <= 0)
        {
            GameManager.instance.continueButton.SetActive(false);
        }
    }

    /// <summary>
    /// The ad callbacks in HeyzapTest turn the loading screen off again; an unfinished ad gives the
    /// chance back.
    /// </summary>
    public void OnClickContinue()
    {
        noOfChancesLeftToUseContinue--;
        UIManager._instance.ToggleLoadingScreen(true);
        MainAdManager.Instance.StartShowingAd();
    }
}

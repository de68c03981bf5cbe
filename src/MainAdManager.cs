/*
 * StartShowingAd hides the generic message and requests a rewarded video. DelayInReward closes the
 * loading and game-over screens, sets the continue counter to 1 and resets the level.
 */
using UnityEngine;


public class MainAdManager : MonoBehaviour {
	public static MainAdManager Instance;

	void Awake ()
	{
		Instance=this;
	}

	public void StartShowingAd()
	{
		UIManager._instance.HideGenericMessage();
		HeyzapTest.instance.ShowRewardedVideo();
	}
		void DelayInReward()
		{
			UIManager._instance.ToggleLoadingScreen(false);
			UIManager._instance.ToggleGameOverScreen(false);
			UIManager._instance.timeUsedContinue=1;
			GameManager.instance.ResetLevel();
		}

	
}

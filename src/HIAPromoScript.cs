/*
 * Drives a promo button whose animation reflects a saved flag. Start plays "Rest" once the flag
 * has been stored and "Idle" otherwise. SendToStore saves the flag, switches to "Rest" and opens
 * the store page. ToggleHIAPopUp only shows or hides the popup.
 */
using UnityEngine;


public class HIAPromoScript : MonoBehaviour
{

	bool didClickedOnButtonAtleastOnce;
	public GameObject goToStoreButton;
	public GameObject HIAPopUp;
	void Start()
	{
		if (PlayerPrefs.GetString("DidClickedOnHIAPromo") == "true")
		{
			goToStoreButton.GetComponent<Animator>().Play(Animator.StringToHash("Rest"));

		}
		else
		{
			goToStoreButton.GetComponent<Animator>().Play(Animator.StringToHash("Idle"));

		}

	}
	public void SendToStore()
	{
		didClickedOnButtonAtleastOnce = true;
		PlayerPrefs.SetString("DidClickedOnHIAPromo", "true");
		goToStoreButton.GetComponent<Animator>().Play(Animator.StringToHash("Rest"));
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.examplestudio.heroinadventures");
	}
	public void ToggleHIAPopUp(bool isOn)
	{
		HIAPopUp.SetActive(isOn);
	}


}

/*
 * Tracks remaining lives and mirrors them as icons under one of two bar parents. Start and
 * UpdateLivesAfterIAP set the cap from the saved "RemoveAds" value and a GameManager flag. The cap
 * is 30 lives on the larger bar only when ads are removed and not forced on, and 15 on the smaller
 * bar otherwise. CheckIfLivesLeft reports false at exactly zero unless test mode is on.
 */
using UnityEngine;


using UnityEngine.UI;
public class LivesManager : MonoBehaviour {

	public int maxLives = 30;
	public static LivesManager instance;
	public int currentLives ;
	 public GameObject liveBarParent10;
	 public GameObject livesBarParent20;
	 public   GameObject livesBarParent;
	public Sprite character1Sprite;
	public Sprite character2Sprite;
	public Sprite character3Sprite;
	public Sprite character4Sprite;
	public Sprite character5Sprite;
	public Sprite character6Sprite;
	Sprite currentCharacterSprite;
	void Awake () {
		instance = this;
	}
	
	void Start () {
		if(PlayerPrefs.GetString("RemoveAds")!= "Yes" || GameManager.instance.showAdsOnAllDevices)
		{
			maxLives = 15;
			// The other methods work on livesBarParent, so it must be set here before
			// SetLivesToMax runs.
			livesBarParent = liveBarParent10;
			livesBarParent20.SetActive(false);
			liveBarParent10.SetActive(true);
		}
		else
		{
			maxLives = 30;
			livesBarParent = livesBarParent20;
			livesBarParent20.SetActive(true);
			liveBarParent10.SetActive(false);
		}
		SetLivesToMax();
	}
	public void UpdateLivesAfterIAP()
	{

		
		if(PlayerPrefs.GetString("RemoveAds")!= "Yes" || GameManager.instance.showAdsOnAllDevices)
		{
			maxLives = 15;
			livesBarParent = liveBarParent10;
			livesBarParent20.SetActive(false);
			liveBarParent10.SetActive(true);
		}
		else
		{
			maxLives = 30;
			livesBarParent = livesBarParent20;
			livesBarParent20.SetActive(true);
			liveBarParent10.SetActive(false);
		}
		SetLivesToMax();

	}
	/// <summary>
	/// Ids 0 to 4 map to the first five sprites, and any other id, including a negative one, gets
	/// the sixth. Both bars are updated, so a later switch between them keeps the chosen icon.
	/// </summary>
	public void SetLivesSprite(int _id)
	{
		if(_id==0)
		{
			currentCharacterSprite=character1Sprite;
		}
		else if(_id==1)
		{
			currentCharacterSprite=character2Sprite;
		}
		else if(_id==2)
		{
			currentCharacterSprite=character3Sprite;
		}
		else if(_id==3)
		{
			currentCharacterSprite=character4Sprite;
		}
		else if(_id==4)
		{
			currentCharacterSprite=character5Sprite;
		}
		else
		{
			currentCharacterSprite=character6Sprite;
		}


		        for (int x = 0; x < liveBarParent10.transform.childCount; x++) {
            liveBarParent10.transform.GetChild(x).GetComponent<Image>().sprite = currentCharacterSprite;
        }
        for (int y = 0; y < livesBarParent20.transform.childCount; y++) {
            livesBarParent20.transform.GetChild(y).GetComponent<Image>().sprite = currentCharacterSprite;
        }
	}
        public void SetLivesToMax () {
        currentLives = maxLives;
        for (int x = 0; x < livesBarParent.transform.childCount; x++) {
            livesBarParent.transform.GetChild(x).gameObject.SetActive(true);
        }
    }
    public void Decrement1Life () {
        currentLives--;
        if (currentLives < 0) {
            return;
        }
        // With 15 lives, the first loss leaves 14 and hides child 14, the last icon, so icons
        // vanish from the end. Below zero the count keeps dropping but nothing is hidden.
        livesBarParent.transform.GetChild(currentLives).gameObject.SetActive(false);
    }
	public bool CheckIfLivesLeft()
	{

	if (GameManager.instance.testModeOn)
	{
		return true;
	}

		if (currentLives == 0)
			return false;
		return true;
	}
}

/*
 * Runs the character picker. Each entry must have a SelectButton child holding a CanvasGroup and a
 * Text child. It also relies on child index 3 being a Button and child 4 being a lock overlay. The
 * chosen entry is dimmed to 0.5 and labelled "Selected", while all others go back to alpha 1 and
 * "Select". The choice is saved in PlayerPrefs under SelectedCharacter and passed to GameManager.
 * Unless RemoveAds is "Yes", IDs 3 and up are locked. ID 5 opens separately once its own unlock
 * flag is "true".
 */
using UnityEngine;
using UnityEngine.UI;

public class CharacterSelection : MonoBehaviour
{
    public static CharacterSelection Instance;
    public GameObject[] characterUIObject;

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        //To Make all buttons alpha 1
        for (int i =0;i < characterUIObject.Length; i++)
        {
            // Find looks children up by exact name, so renaming SelectButton or Text in the
            // hierarchy breaks this loop.
            characterUIObject[i].transform.Find("SelectButton").GetComponent<CanvasGroup>().alpha = 1;
            characterUIObject[i].transform.Find("SelectButton").Find("Text").GetComponent<Text>().text = "Select";
        }    

        //To Set Active Character UI Alpha to 0.5
        characterUIObject[PlayerPrefs.GetInt("SelectedCharacter")].transform.Find("SelectButton").GetComponent<CanvasGroup>().alpha = 0.5f;
        characterUIObject[PlayerPrefs.GetInt("SelectedCharacter")].transform.Find("SelectButton").Find("Text").GetComponent<Text>().text = "Selected";


        // GetInt returns 0 for a key never saved, so on first run index 0 is marked and activated.
        GameManager.instance.SetActiveCharacter(PlayerPrefs.GetInt("SelectedCharacter"));

        if(PlayerPrefs.GetString("RemoveAds") == "Yes")
        {
            UnlockAllCharacters();
        }
        if(PlayerPrefs.GetString("UnlockedPewDiePiew") == "true")
        {
            UnlockPewDiePie();
        }
    }

    public void UnlockPewDiePie()
    {
        // Hiding child 4 and enabling the Button at child 3 is how an entry is unlocked, so both
        // depend on that child order.
        characterUIObject[5].transform.GetChild(4).gameObject.SetActive(false);
        characterUIObject[5].transform.GetChild(3).GetComponent<Button>().interactable = true;
    }

    public void SelectACharacter(int ID)
    {
        // Gate examples without RemoveAds: ID 2 passes, ID 4 shows the unlock popup and returns
        // with nothing changed, and ID 5 passes only when its flag is "true".
        if(PlayerPrefs.GetString("RemoveAds") != "Yes")
        {
            if (ID == 5)
            {
                if(PlayerPrefs.GetString("UnlockedPewDiePiew") == "true")
                {
                    
                }
                else
                {
                    UIManager._instance.ToggleInfoPopupUnlockCharacters(true);
                    return;
                }
            }
            else if (ID >= 3)
            {
                UIManager._instance.ToggleInfoPopupUnlockCharacters(true);
                return;
            }
        }

        for (int i = 0; i < characterUIObject.Length; i++)
        {
            characterUIObject[i].transform.Find("SelectButton").GetComponent<CanvasGroup>().alpha = 1;
            characterUIObject[i].transform.Find("SelectButton").Find("Text").GetComponent<Text>().text = "Select";
        }

        //To Set Active Character UI Alpha to 0.5
        characterUIObject[ID].transform.Find("SelectButton").GetComponent<CanvasGroup>().alpha = 0.5f;
        characterUIObject[ID].transform.Find("SelectButton").Find("Text").GetComponent<Text>().text = "Selected";

        // The choice is saved before GameManager is told, so the same ID is restored by Start on
        // the next load.
        PlayerPrefs.SetInt("SelectedCharacter", ID);
        GameManager.instance.SetActiveCharacter(ID);
    }

    public void UnlockAllCharacters()
    {
        // This applies the same overlay-and-button unlock as UnlockPewDiePie, to every entry.
        for(int i = 0; i < characterUIObject.Length; i++)
        {
            characterUIObject[i].transform.GetChild(4).gameObject.SetActive(false);
            characterUIObject[i].transform.GetChild(3).GetComponent<Button>().interactable = true;
        }
    }
}

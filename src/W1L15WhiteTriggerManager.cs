/*
 * Removes a brick group once eight trigger pads have all been hit. The same class sits on each pad
 * child and on their parent. A pad forwards its own object name to the parent's Activate, which
 * marks the matching flag, and ResetALL clears the flags and brings the bricks back.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class W1L15WhiteTriggerManager : MonoBehaviour
{
    /// <summary>
    /// One flag per pad: pad name "1" maps to index 0, up to "8" at index 7.
    /// </summary>
    bool[] activated = new bool[8];
    bool allActivated;
    public GameObject bricksToDisappear;


    private void OnTriggerEnter2D(Collider2D collision)
    {
        transform.parent.GetComponent<W1L15WhiteTriggerManager>().Activate(name);
    }

    /// <summary>
    /// A name other than "1" to "8" marks nothing but still runs the all-set check.
    /// </summary>
    public void Activate(string id) {
        Debug.Log("! activated");
        if(id == "1") {
            activated[0] = true;
        }
        if (id == "2") {
            activated[1] = true;
        }
        if (id == "3") {
            activated[2] = true;
        }
        if (id == "4") {
            activated[3] = true;
        }
        if (id == "5") {
            activated[4] = true;
        }
        if (id == "6") {
            activated[5] = true;
        }
        if (id == "7") {
            activated[6] = true;
        }
        if (id == "8") {
            activated[7] = true;
        }

        // Assumes all flags are set; the first unset flag clears the result and stops the scan.
        allActivated = true;
        for(int x = 0; x < activated.Length; x++) 
        {
            if(activated[x] == false) 
            {
                allActivated=false;
                break;
            }
        }
        if (allActivated)
        {
            Debug.Log("All Activated");
            // This runs on every Activate once all flags are set, so later hits simply deactivate
            // the bricks again.
            bricksToDisappear.SetActive(false);
        }
    }
    public void ResetALL() {
        for (int x = 0; x < activated.Length; x++) {
            activated[x] = false;
        }
        allActivated = false;
        bricksToDisappear.SetActive(true);
    }
}

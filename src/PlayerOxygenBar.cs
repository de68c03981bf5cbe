using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The oxygen left under water, from 1 (full) to 0. It drains while depleting, is shown on the
/// oxygen bar, and at empty the player dies once.
/// </summary>
public class PlayerOxygenBar : MonoBehaviour
{
    public float oxygenLeft = 1f;
    public float depletionSpeed;
    bool depleting;

    void Update()
    {
        if (!depleting)
            return;

        SetOxygen(oxygenLeft - depletionSpeed * Time.deltaTime);
        if (oxygenLeft <= 0)
        {
            depleting = false;
            GetComponent<PlayerManager>().DieWithoutOxygen();
        }
    }

    public void SetOxygen(float amount)
    {
        oxygenLeft = Mathf.Clamp01(amount);
        GameManager.instance.oxygenBarImage.GetComponent<Image>().fillAmount = oxygenLeft;
    }

    /// <summary>A full bar that stays full: the drain stops until it is started again.</summary>
    public void FillOxygen()
    {
        depleting = false;
        SetOxygen(1f);
    }

    public void StartDepletingOxygen()
    {
        depleting = true;
    }

    public void StopDepletingOxygen()
    {
        depleting = false;
    }

    public void ShowHideOxygenLeftUI(bool isOn)
    {
        GameManager.instance.oxygenBarImage.gameObject.SetActive(isOn);
    }
}

/*
 * Holds end-screen button handlers that forward to GameManager and UIManager, and a Rate handler
 * that logs an analytics event and opens a store page. While a collider is inside this object's
 * trigger, boxCollider2D is turned off, and it is turned back on when a collider leaves.
 */
using UnityEngine;

public class EndButtonsManager : MonoBehaviour
{
    public BoxCollider2D boxCollider2D;

    public void SelfDestruct()
    {
        GameManager.instance.SelfDestruct();
    }

    public void MainMenu()
    {
        UIManager._instance.ReloadGame();
    }
    public void Rate()
    {
        // The event is recorded before the URL is opened.
        UnityAnalyticsManager._instance.TrackAnEvent("Rate Button Clicked", "From Game");
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.velterel.retrottrapadventureandroid");
    }


    public void OnTriggerEnter2D(Collider2D collision)
    {
        boxCollider2D.enabled = false;
    }
    private void OnTriggerExit2D(Collider2D collision)
    {
        boxCollider2D.enabled = true;
    }
}

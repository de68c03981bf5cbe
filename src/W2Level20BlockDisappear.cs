/*
 * Hides the block when a Player-tagged object hits it while that object's local y, relative to its
 * own parent, is at least 1.09.
 */
using UnityEngine;

public class W2Level20BlockDisappear : MonoBehaviour
{
    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.tag == "Player") {
       
            if (collision.transform.localPosition.y >= 1.09f) {
                gameObject.SetActive(false);
            }
        }
    }
    
}

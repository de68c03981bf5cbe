/*
 * Hides this tile as soon as a collider tagged BombExplosion enters its trigger.
 */
using UnityEngine;

public class BreakTiles : MonoBehaviour
{
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.tag == "BombExplosion")
        {
            gameObject.SetActive(false);
        }
    }
}

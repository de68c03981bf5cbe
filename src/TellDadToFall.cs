/*
 * When a trigger touches an object whose name contains "Brick", it tells the CannonBulletScript on
 * the parent to fall.
 */
using UnityEngine;

public class TellDadToFall : MonoBehaviour
{
    

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.name.Contains("Brick")) {
            transform.parent.GetComponent<CannonBulletScript>().Fall();
        }
    }
}

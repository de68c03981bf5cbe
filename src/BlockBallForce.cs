/*
 * Makes any object that collides with this one a child while contact lasts, so it moves with it.
 * On exit, it is handed to defaultParent.
 */
using UnityEngine;

public class BlockBallForce : MonoBehaviour
{
    public float forceX;
    public float forceY;
    public Transform defaultParent;
    private void OnCollisionEnter2D(Collision2D collision)
    {
        collision.transform.SetParent(this.transform);
    }
    private void OnCollisionExit2D(Collision2D collision)
    {
        collision.transform.SetParent(defaultParent);
    }
}

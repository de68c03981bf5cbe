/*
 * Switches the referenced edge collider on and off through two public methods, so other code can
 * time when it is active.
 */
using UnityEngine;

public class BricksFallAnimHandler : MonoBehaviour
{

    public EdgeCollider2D killCollider;
    public void EnableKillCollider()
    {
        killCollider.enabled = true;
    }
    public void DisableKillCollider()
    {
        killCollider.enabled = false;
    }
}

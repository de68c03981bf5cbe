/*
 * Raises water toward the player once StartFollowingPlayer is called. ResetWater stops it and puts
 * it back at a fixed local position.
 */
using UnityEngine;

public class WaterVerticalFollow : MonoBehaviour
{
    Vector3 target;
    public Transform player;
    public bool shouldFollow;
    public float offestY;
    public float speed;

    public void StartFollowingPlayer(Transform _player) {
        shouldFollow = true;
        player = _player;
    }
    // Update is called once per frame
    void Update()
    {
        if (!shouldFollow)
            return;

        // Waits while the water is more than 0.2 above the player rather than sinking back.
        if (transform.position.y > player.transform.position.y + 0.2f) {
            return;
        }

        // The target keeps x, sits offestY above the player and forces z to 0; e.g. player y 3
        // with offestY -1 gives target y 2.
        target = new Vector3(transform.position.x, player.position.y + offestY, 0);
        transform.position = Vector3.MoveTowards(transform.position, target, speed * Time.deltaTime);
    }
    
    public void ResetWater() {
        shouldFollow = false;
        transform.localPosition = new Vector3(0, 0.048f, 0);
    }
}

using UnityEngine;

/// <summary>
/// Once its move animation has ended, the spike ball rolls towards the player until stopped.
/// </summary>
public class SpikeBallMoveTowardsPlayer : MonoBehaviour
{
    public Transform player;
    public PlayerManager playerManager;
    public float speed;
    public float rotateSpeed;
    bool following;

    /// <summary>
    /// Called by an animation event at the end of the move animation.
    /// </summary>
    public void StartFollowing()
    {
        following = true;
    }

    public void StopFollowing()
    {
        following = false;
    }

    void Update()
    {
        if (!following || playerManager.dead)
            return;

        Vector3 target = new Vector3(player.position.x, transform.position.y, transform.position.z);
        // It turns the way it rolls.
        float direction = target.x < transform.position.x ? 1 : -1;
        transform.position = Vector3.MoveTowards(transform.position, target, speed * Time.deltaTime);
        transform.Rotate(0, 0, direction * rotateSpeed * Time.deltaTime);
    }
}

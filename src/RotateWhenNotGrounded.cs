using UnityEngine;

/// <summary>
/// Turns its platform while the player is off the ground.
/// </summary>
public class RotateWhenNotGrounded : MonoBehaviour
{
    public PlayerManager player;
    public float rotateSpeed;

    void Update()
    {
        if (!player.grounded)
        {
            transform.Rotate(0, 0, rotateSpeed * Time.deltaTime);
        }
    }

    public void ResetRotation()
    {
        transform.localRotation = Quaternion.identity;
    }
}

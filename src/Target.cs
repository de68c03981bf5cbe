/*
 * Only StartRotating sets the flag that lets Update spin the brick and move it. ResetPosition
 * clears that flag and puts back the local start position and rotation, so the brick stays still
 * until started again.
 */
using UnityEngine;

/// <summary>
/// A brick that, once started, spins and flies at the player's position.
/// </summary>
public class Target : MonoBehaviour
{
    public float moveSpeed;
    public float rotateSpeed;
    public Vector3 startPos;
    Vector3 targetPos;
    bool rotating;

    public void StartRotating(Transform target)
    {
        // The position is copied once, so the brick does not follow a target that moves; it goes
        // to where the target stood and keeps spinning there.
        targetPos = target.position;
        rotating = true;
    }

    void Update()
    {
        if (!rotating)
            return;

        transform.Rotate(0, 0, rotateSpeed * Time.deltaTime);
        transform.position = Vector3.MoveTowards(transform.position, targetPos, moveSpeed * Time.deltaTime);
    }

    public void ResetPosition()
    {
        rotating = false;
        transform.localPosition = startPos;
        transform.localRotation = Quaternion.identity;
    }
}

/*
 * Moves the object along x in a single trip started by Triggered: left until x drops below -3.89,
 * then right until x reaches -0.728, then rest. ResetState stops it wherever it is.
 */
using UnityEngine;

public class AnimateExtraLongSpike : MonoBehaviour
{
    public float moveSpeedLeft;
    public float moveSpeedRight;

    private enum MoveState { Rest, Left, Right };
    private MoveState moveState;

    // Update is called once per frame
    void Update()
    {
        if (moveState == MoveState.Rest)
        {
            return; // dont move, this is just the starting point
        }
        if (moveState == MoveState.Left)
        {
            MoveLeft();
        }
        else
        {
            MoveRight();
        }
    }

    void MoveLeft()
    {
        transform.position -= new Vector3(moveSpeedLeft * Time.deltaTime, 0, 0);

        if (transform.position.x < -3.89f)
        {
            moveState = MoveState.Right;
        }
    }

    void MoveRight()
    {
        transform.position += new Vector3(moveSpeedRight * Time.deltaTime, 0, 0);

        if (transform.position.x >= -0.728f)
        {
            moveState = MoveState.Rest;
        }

    }

    public void Triggered()
    {
        if(moveState == MoveState.Rest)
            moveState = MoveState.Left;

        // A new trigger while it is returning right turns it back left, but only while x is still
        // above -2.39; at x -3.0 the trigger is ignored.
        if(transform.position.x > -2.39f)
            moveState = MoveState.Left;
    }

    public void ResetState()
    {
        moveState = MoveState.Rest;
    }

}

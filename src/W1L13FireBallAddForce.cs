/*
 * Drives a spinning stick whose children are physics bodies. StopRotatingAndAddForce halts the
 * RotateCircularSpike spin and flings the pieces apart. ResetFireStick makes them kinematic again,
 * puts them back in fixed places and restarts the spin. Reset addresses children 0 to 6 directly,
 * so it needs at least seven children.
 */
using UnityEngine;

public class W1L13FireBallAddForce : MonoBehaviour
{
    public float forceX;
    public float forceY;
    public float forceY2;

    public void StopRotatingAndAddForce() 
    {
        GetComponent<RotateCircularSpike>().rotateSpeed = 0;
        // The first child gets the exact inspector force; it must be switched to Dynamic first, or
        // AddForce will not move it.
        transform.GetChild(0).GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Dynamic;
        transform.GetChild(0).GetComponent<Rigidbody2D>().AddForce(new Vector2(forceX, forceY), ForceMode2D.Force);
        for(int x = 1; x < transform.childCount; x++)
        {
            // Each later child draws from 90 up to the inspector force, with a random horizontal
            // sign; the inspector fields are left as they are.
            float childForceX = Random.Range(90.0f, forceX);
            float childForceY = Random.Range(90.0f, forceY);
            // Integer Random.Range excludes its maximum, so y is 0 or 1 and each horizontal sign
            // has even odds.
            int y = Random.Range(0, 2);
            childForceX = y == 1 ? childForceX : -childForceX;
            transform.GetChild(x).GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Dynamic;
            transform.GetChild(x).GetComponent<Rigidbody2D>().AddForce(new Vector2(childForceX, childForceY), ForceMode2D.Force);
        }
    }

    public void ResetFireStick() 
    {
        // Restores the stick's 180-degree starting rotation before the pieces are placed back.
        transform.localRotation = Quaternion.Euler(0, 0, 180);
        for(int x = 0; x < transform.childCount; x++)
        {
            // Zeroing velocity and going Kinematic keeps the pieces from carrying leftover motion
            // or falling after the reset.
            transform.GetChild(x).GetComponent<Rigidbody2D>().velocity = Vector3.zero;
            transform.GetChild(x).GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Kinematic;
        }
        transform.GetChild(0).transform.localPosition = new Vector3(-0.335f, -0.031f, 0);
        transform.GetChild(1).transform.localPosition = new Vector3(-0.673f, -0.078f, 0);
        transform.GetChild(2).transform.localPosition = new Vector3(-1.017f, -0.109f, 0);
        transform.GetChild(3).transform.localPosition = new Vector3(-1.355f, -0.158f, 0);
        transform.GetChild(4).transform.localPosition = new Vector3(-1.697f, -0.183f, 0);
        transform.GetChild(5).transform.localPosition = new Vector3(-2.035f, -0.220f, 0);
        transform.GetChild(6).transform.localPosition = new Vector3(-2.365f, -0.267f, 0);
        // Restarts the spin at a fixed 200, whatever rotateSpeed was before the launch.
        GetComponent<RotateCircularSpike>().rotateSpeed = 200;
    }
}

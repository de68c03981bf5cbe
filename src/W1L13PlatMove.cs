/*
 * A platform that starts when touched while idle, carries its riders along the pointsL13 waypoints
 * once, and then stays put until ResetPlatform. Touching objects are reparented to the platform so
 * they ride with it, and are handed back to normalParent when they leave.
 */
using UnityEngine.Analytics;
using UnityEngine;

public class W1L13PlatMove : MonoBehaviour
{
    public GameObject normalParent;
    public Vector3[] pointsL13;
    private Vector3 nextPoint;
    public float moveSpeed;
    int currentIndex;
    bool isMoving;
    public Vector3 startPos;
    bool completedMovement;
    void OnCollisionEnter2D(Collision2D collision)
    {
        collision.transform.SetParent(transform);
        // completedMovement blocks a second ride after the last waypoint; only ResetPlatform
        // clears it.
        if(!isMoving && !completedMovement)
        {
            StartMoving();
        }
    }
    void OnCollisionExit2D(Collision2D collision)
    {
        collision.transform.SetParent(normalParent.transform);
    }
    

    public void StartMoving()
    {
        // An empty pointsL13 makes this index throw.
        nextPoint = pointsL13[0];
        currentIndex = 0;
        isMoving = true;
    }

    void Update()
    {
        if (!isMoving)
            return;

        transform.position = Vector3.MoveTowards(transform.position, nextPoint, moveSpeed * Time.deltaTime);
        // MoveTowards lands exactly on the target once it is within one step, so this equality is
        // reached.
        if (transform.position == nextPoint)
        {
            currentIndex++;
            if(currentIndex >= pointsL13.Length)
            {
                isMoving = false;
                completedMovement = true;
                return;
            }
            nextPoint = pointsL13[currentIndex];
        }
    }
    public void ResetPlatform() {
        // currentIndex is left as is; StartMoving resets it on the next ride.
        isMoving = false;
        transform.position = startPos;
        completedMovement = false;
    }
}

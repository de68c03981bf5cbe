/*
 * A waypoint platform that can ride again: any touch while idle restarts it from pointsL15[0],
 * including after it has finished. Touching objects are reparented to it during contact and
 * returned to normalParent on exit.
 */
using UnityEngine.Analytics;
using UnityEngine;

public class W2L15PlatMoveHandler : MonoBehaviour
{
    public GameObject player;
    bool moving;
    public GameObject normalParent;
    public Vector3[] pointsL15;
    public Vector3[] pointsL16;
    private Vector3 nextPoint;
    public float moveSpeed;
    int currentIndex;
    bool isMoving;
    public Vector3 startPos;
    void OnCollisionEnter2D(Collision2D collision)
    {
        collision.transform.SetParent(transform);
        if (!isMoving)
        {
            StartMoving(15);
        }
    }
    void OnCollisionExit2D(Collision2D collision)
    {
        collision.transform.SetParent(normalParent.transform);
    }

    /// <summary>
    /// Only level 15 sets up a route; any other level leaves the platform idle.
    /// </summary>
    public void StartMoving(int level)
    {

        if (level == 15)
        {
            nextPoint = pointsL15[0];
            currentIndex = 0;
            isMoving = true;
        }
        else {
        }
    }

    void Update()
    {
        if (!isMoving)
            return;

        transform.position = Vector3.MoveTowards(transform.position, nextPoint, moveSpeed * Time.deltaTime);
        if (transform.position == nextPoint)
        {
            // The route always follows pointsL15, whatever level started it.
            currentIndex++;
            if (currentIndex >= pointsL15.Length)
            {
                isMoving = false;
                return;
            }
            nextPoint = pointsL15[currentIndex];
        }
    }
    /// <summary>
    /// currentIndex is left as is; the next StartMoving resets it.
    /// </summary>
    public void ResetPlatform() {
        isMoving = false;
        transform.position = startPos;
    }
}

/*
 * A star that spins and follows its points from Start onward, and destroys itself after reaching
 * the last one. Touching a collider whose name contains "MovingStarBreakPipe" passes that name to
 * AnimationTriggerManager. Touching one whose name contains "MovingStarObject" destroys both it
 * and the star.
 */
using UnityEngine.Analytics;
using UnityEngine;

public class W2L14MovingStar : MonoBehaviour
{
    public Vector3[] points;
    private Vector3 nextPoint;
    public float moveSpeed;
    int currentIndex;
    bool isMoving;
    public Vector3 startPos;
    public float rotateSpeed;
    private void Start()
    {
        StartMoving();
    }
    public void StartMoving()
    {
        // Needs at least one point; the star first heads from wherever it was placed to points[0].
        nextPoint = points[0];
        currentIndex = 0;
        isMoving = true;
    }

    void Update()
    {
        if (!isMoving)
            return;

        // Rotation is in degrees per second about z and is applied only while moving.
        transform.Rotate(0, 0, rotateSpeed * Time.deltaTime);

        transform.position = Vector3.MoveTowards(transform.position, nextPoint, moveSpeed * Time.deltaTime);
        if (transform.position == nextPoint)
        {
            currentIndex++;
            if (currentIndex >= points.Length)
            {
                isMoving = false;
                Destroy(gameObject);
                return;
            }
            nextPoint = points[currentIndex];
        }
    }
    /// <summary>
    /// Stops the star and moves it back to startPos but does not restart it; StartMoving must be
    /// called for that.
    /// </summary>
    public void ResetPlatform() {
        isMoving = false;
        transform.position = startPos;
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.name.Contains("MovingStarBreakPipe"))
        {
            AnimationTriggerManager.instance.W2L14BreakPipe(collision.name);
        }
        if (collision.name.Contains("MovingStarObject")) {
            Destroy(collision.gameObject);
            Destroy(gameObject);
        }
    }
}

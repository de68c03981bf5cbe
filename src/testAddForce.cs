/*
 * Moves a ball along a circle around the box transform, and switches to a new circle when it hits
 * a tagged trigger piece. StartRotating snaps the ball onto the platform's first child, places box
 * as the centre and starts the orbit. Each Update re-reads box's position and advances the angle.
 * A collision stops the orbit, RecalculateCenter moves box to a side chosen by the tag, and the
 * orbit resumes from the ball's current point without a jump.
 */
using UnityEngine;

public class testAddForce : MonoBehaviour
{
    public float forceX;
    public float forceY;

    public Vector2 _centre;
    private float _angle;
    public float RotateSpeed = 0.8f;
    public float Radius = 0.1f;
    private bool shouldMoveClockwise;
    public bool rotationActivated;
    public Transform box;
    bool startRotating;
    public bool recalculateAngle;
    public float diffX;
    public float diffY;
    public GameObject platform;
    void Start()
    {
        // Angle and radius come from where the ball already sits, so writing the position back
        // leaves it in place, though as a Vector2 it sets z to 0.
        _centre = box.position;
        _angle = Mathf.Atan2(transform.position.y - _centre.y, transform.position.x - _centre.x);
        Radius = Vector2.Distance(transform.position, _centre);
        transform.position = _centre + new Vector2(Mathf.Cos(_angle), Mathf.Sin(_angle)) * Radius;

    }

    public void StartRotating(Vector3 startPos) {
        // Requires an object named "PlatformBallGame" with at least one child.
        platform = GameObject.Find("PlatformBallGame");
        transform.position = platform.transform.GetChild(0).transform.position;
        diffX = 0.4780002f;
        diffY = 0.243f;

        // With diffX 0.4780002 and diffY 0.243, the centre lies up and to the right, giving a
        // radius of about 0.54 and a start angle of about -2.67 radians.
        box.position = new Vector2(transform.position.x + diffX, transform.position.y + diffY);

        _centre = box.position;
        _angle = Mathf.Atan2(transform.position.y - _centre.y, transform.position.x - _centre.x);
        Radius = Vector2.Distance(transform.position, _centre);
        transform.position = _centre + new Vector2(Mathf.Cos(_angle), Mathf.Sin(_angle)) * Radius;

        startRotating = true;
    }
    void test()
    {
    }
    void Update()
    {
        if (!startRotating)
            return;

        // Re-reading box every frame lets the centre follow box if it moves.
        _centre = box.position;
        MoveInCircle();
    }

    /// <summary>
    /// Each branch caps RotateSpeed without ever raising it, then places box at an offset from the
    /// ball; pos is not read.
    /// </summary>
    void RecalculateCenter(Vector2 pos, string type)
    {

        if (type == "down") {

            if (RotateSpeed > 5) {
                RotateSpeed = 5;
            }
            box.position = new Vector2(transform.position.x - diffX, transform.position.y - diffY);
            
        }

        if (type == "left") {
           

            if (RotateSpeed > 5) {
                RotateSpeed = 5;
            }
            // _angle here is the value MoveInCircle has accumulated in radians since the last
            // recalculation, and 1.6 is just above π/2.
            if (_angle < 1.6) {
                box.position = new Vector2(transform.position.x - diffY, transform.position.y + diffX);
            }
            else {
                box.position = new Vector2(transform.position.x + diffX, transform.position.y + diffY);
            }
        }

        if (type == "up")
        {

            // Each up hit shrinks diffX by 0.3 but not below 0.4, so 0.4780002 drops to 0.178 and
            // is raised back to 0.4.
            diffX -= 0.3f;
            if (RotateSpeed > 8) {
                RotateSpeed = 8;
            }
            if(diffX < 0.4) 
            {
                diffX = 0.4f;
            }
            box.position = platform.transform.position;
            // This later assignment sets the centre, up and to the right by the current diffX and
            // diffY.
            box.position = new Vector2(transform.position.x + diffX, transform.position.y + diffY);
        }
        if (type == "up2")
        {

            if (RotateSpeed > 5)
            {
                RotateSpeed = 5;
            }
            // up2 restores the starting diffX after up hits have shrunk it.
            diffX = 0.4780002f;
            box.position = platform.transform.position;
            box.position = new Vector2(transform.position.x + diffX, transform.position.y + diffY);
        }
        if (type == "right")
        {
            if (RotateSpeed > 5)
            {
                RotateSpeed = 5;
            }
            diffX = 0.4780002f;
            // For right, the offsets swap roles: the centre sits diffY to the right of the ball
            // and diffX below it.
            box.position = new Vector2(transform.position.x +diffY, transform.position.y - diffX);
        }

        // Recomputing angle and radius from the new centre keeps the ball where it is, so the next
        // MoveInCircle continues from that point.
        _centre = box.position;
        _angle = Mathf.Atan2(transform.position.y - _centre.y, transform.position.x - _centre.x);
        Radius = Vector2.Distance(transform.position, _centre);
        transform.position = _centre + new Vector2(Mathf.Cos(_angle), Mathf.Sin(_angle)) * Radius;

        startRotating = true;
    }
    public void MoveInCircle()
    {
        // The angle grows by RotateSpeed radians per second, so positive speeds orbit
        // counterclockwise; it is never wrapped.
        _angle += RotateSpeed * Time.deltaTime;
        Vector2 offset = new Vector2(Mathf.Cos(_angle), Mathf.Sin(_angle)) * Radius;
        transform.position = _centre + offset;
    }

    public void CalculateNewSemiCircle()
    {
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "RedLaser") {

            // A RedLaser trigger recentres the orbit and restarts it, even if a collision had
            // stopped it.
            RecalculateCenter(collision.transform.position, "up2");
        }
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {

        // Collisions count only during an orbit; one with no matching tag leaves the ball stopped.
        if (!startRotating)
            return;

        startRotating = false;

        foreach (ContactPoint2D hit in collision.contacts) {

            // Shows each contact normal in the Scene view for 2 seconds.
            Debug.DrawRay(hit.point, hit.normal, Color.red, 2.0f);
        }
        float angleBetween = Vector2.Angle(collision.contacts[0].point, collision.contacts[0].normal);

        if (collision.gameObject.tag == "BallGameDownTrigger") {
            RecalculateCenter(collision.transform.position, "down");
            // The down trigger works once: it is destroyed after the recentre.
            Destroy(collision.gameObject);
            return;
        }
        if (collision.gameObject.tag == "BallGameLeftTrigger")
        {
            RecalculateCenter(collision.transform.position, "left");
            return;
        }
        if (collision.gameObject.tag == "BallGameUpTrigger")
        {
            RecalculateCenter(collision.transform.position, "up");
            return;
        }
        if (collision.gameObject.tag == "BallGameRightTrigger")
        {
            RecalculateCenter(collision.transform.position, "right");
            return;
        }
    }
}

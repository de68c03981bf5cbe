/*
 * A bullet rises to the player's height, plus offestY and clamped between upMax and downMin. It
 * then plays its first child's animation, slides right to rightMostPosi and falls.
 * StartMovingUpwards must be called first. The stages are chained by Invoke: reaching the height
 * schedules TakeOutSpikes after 0.1 s, which schedules StartMovingRight after 0.5 s. Touching
 * anything named with "Brick", or reaching the right limit, triggers Fall.
 */
using UnityEngine;

public class CannonBulletScript : MonoBehaviour
{
    public float bulletUpMoveSpeed;
    public float bulletMoveRightSpeed;
    public float deathRotateSpeed;
    float rightMostPosi;
    bool moveUpwards;
    bool moveSideWays;
    Vector3 target;
    float targetY;
    public float offestY;

    float upMax;
    float downMin;

    public Transform player;

    bool falling;
    bool rotate;
    public void StartMovingUpwards(float _playerY, float rightMostPos,float _upMax, float _downMin,Transform _player)
    {
        player = _player;
        targetY = _playerY;
        rightMostPosi = rightMostPos;
        moveUpwards = true;
        upMax = _upMax;
        downMin = _downMin;

        // Clamp example: with upMax 2 and downMin -1, a player y of 3.5 gives targetY 2, and -4
        // gives -1.
        if(targetY > upMax)
        {
            targetY = upMax;
        }
        if (targetY < downMin)
        {
            targetY = downMin;
        }
        // After 0.3 s the target is re-read from the player's current position, so the bullet
        // tracks a player who moved since firing.
        Invoke("ResetTarget", .3f);
    }

    public void ResetTarget()
    {
        targetY = player.position.y;
        if (targetY > upMax)
        {
            targetY = upMax;
        }
        if (targetY < downMin)
        {
            targetY = downMin;
        }
    }

    // Update is called once per frame
    public void Update()
    {
        if (rotate)
        {
            transform.Rotate(0,0, deathRotateSpeed * Time.deltaTime);
        }
        if (moveUpwards)
        {
            target = new Vector3(transform.position.x, targetY + offestY, 0);
            transform.position = Vector3.MoveTowards(transform.position, target, bulletUpMoveSpeed * Time.deltaTime);
            // MoveTowards returns the target exactly once it is within one step, so this equality
            // test is reached.
            if(transform.position == target)
            {
                Invoke("TakeOutSpikes",.1f);               
                // Clearing the flag stops this branch, so TakeOutSpikes is scheduled only once.
                moveUpwards = false;
            }
        }
        if (moveSideWays)
        {
            target = new Vector3(rightMostPosi, transform.position.y, 0);
            transform.position = Vector3.MoveTowards(transform.position, target, bulletMoveRightSpeed * Time.deltaTime);
            if (transform.position == target)
            {
                Fall();
            }
        }
    }

    void TakeOutSpikes()
    {
        transform.GetChild(0).GetComponent<Animation>().Play();
        Invoke("StartMovingRight", .5f);
    }
    private void OnCollisionEnter2D(Collision2D collision)
    {
    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.name.Contains("Brick"))
        {
            Fall();
            moveSideWays = false;
        }
    }
    public void Fall()
    {
        // The guard makes the switch to physics and the impulse happen only once, even if both the
        // brick trigger and the right limit call Fall.
        if (falling)
            return;
        moveSideWays = false;
        moveUpwards = false;
        GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Dynamic;
        falling = true;
        // The impulse of (-2, 0.5) knocks the bullet back left and slightly up, and rotate makes
        // Update spin it from then on.
        GetComponent<Rigidbody2D>().AddForce(new Vector2(-2f, .5f), ForceMode2D.Impulse);
        rotate = true;
    }

    void StartMovingRight()
    {
        // A bullet that has already fallen keeps falling.
        moveSideWays = !falling;
    }
}

/*
 * Five seconds after start, the body is made dynamic and pushed once by (forceX, forceY); any
 * colliding object tagged BallGameDownTrigger is destroyed.
 */
using UnityEngine;

public class AddForceAtStart : MonoBehaviour
{
    public float forceX;
    public float forceY;

    // Start is called before the first frame update
    void Start()
    {
        Invoke("test", 5);        
    }

    void test()
    {
        // Switched to Dynamic first so the force actually moves the body.
        GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Dynamic;
        GetComponent<Rigidbody2D>().AddForce(new Vector2(forceX, forceY), ForceMode2D.Force);
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.tag == "BallGameDownTrigger")
        {
            Destroy(collision.gameObject);
        }
    }
}

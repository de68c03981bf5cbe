/*
 * Slides the platform in local space toward target at speed, and on arrival snaps it to local
 * (3.1, 0, 0) so the slide repeats. Colliding objects ride it by being reparented, and go back to
 * characterParent on exit.
 */
using UnityEngine;

public class W2L18PlatformMove : MonoBehaviour
{
    private bool startMoving;
    public float speed;
    public Vector3 target;
    public Transform characterParent;
    void Start()
    {
       
    }

    // Update is called once per frame
    void Update()
    {
        float step = speed * Time.deltaTime;

        transform.localPosition = Vector3.MoveTowards(transform.localPosition, target, step);
        if(transform.localPosition == target) 
        {
            transform.localPosition = new Vector3(3.1f, 0, 0);
        }
    }

    private void OnCollisionStay2D(Collision2D collision)
    {

        // Reparenting on every contact frame keeps the object attached for the whole contact, not
        // only on the first touch.
        collision.transform.SetParent(transform);
    }
    private void OnCollisionExit2D(Collision2D collision)
    {

        collision.transform.SetParent(characterParent);
    }
}

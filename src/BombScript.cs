/*
 * Moves a bomb straight down at moveDownSpeed units per second. It explodes on touching an
 * obstacle, spike ball or wall trigger. Setup must be called after spawning: it supplies the
 * DropBombs that creates the explosion and starts the 3-second self-destruct.
 */
using UnityEngine;

public class BombScript : MonoBehaviour
{
    public float moveDownSpeed;
    public DropBombs dropBombsScript;
    // Start is called before the first frame update
    void Start()
    {

    }

    public void Setup(DropBombs _dropBombs)
    {
        dropBombsScript = _dropBombs;
        Destroy(gameObject, 3);
    }

        // Update is called once per frame
        void Update()
    {
        // smoothDeltaTime keeps the fall steady when frame times vary.
        transform.position = transform.position - new Vector3(0,moveDownSpeed * Time.smoothDeltaTime,0);
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "Obstacle" || collision.tag == "SpikeBall")
        {
            // Destroy takes effect at the end of the frame, so transform.position is still
            // readable in the next line.
            Destroy(gameObject);
            dropBombsScript.InstantiateExplosion(transform.position);
        }
        if(collision.transform.tag == "WallColliders")
        {
            Destroy(gameObject);
            dropBombsScript.InstantiateExplosion(transform.position);
        }
    }
    private void OnCollisionEnter2D(Collision2D collision)
    {
    }
}

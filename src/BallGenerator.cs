/*
 * Keeps one animated ball under this object and respawns it whenever it drifts left past a fixed
 * local x. BreakBlocks releases four blocks to physics, each with its own push. ResetAll clears
 * every child, restores the trigger and puts the blocks back static at fixed local positions, then
 * spawns a fresh ball. Update reads ball every frame, so Start must create one first.
 */
using UnityEngine;

public class BallGenerator : MonoBehaviour
{
    public GameObject ballPrefab;
    GameObject ball;
    public GameObject block1;
    public GameObject block2;
    public GameObject block3;
    public GameObject block4;
    public GameObject blockCollider;
    public bool blocksBroken;
    public GameObject trigger;
    void Start()
    {
        GenerateBall();
    }
    void GenerateBall()
    {
        // The ball is parented here so that ResetAll's sweep over child transforms removes it
        // along with anything else placed under this object.
        ball = Instantiate(ballPrefab, transform);
        ball.GetComponent<Animation>().Play();
    }
    private void Update()
    {
        // The check is on local x, so it is relative to this object: a ball whose local x reaches
        // -3.89 or less is replaced with a new one in the same frame.
        if(ball.transform.localPosition.x <= -3.89f)
        {
            Destroy(ball);
            GenerateBall();            
        }
    }
    public void BreakBlocks()
    {
        // The shared collider is switched off before the blocks turn dynamic, so they can move
        // freely instead of being held in place by it.
        blockCollider.SetActive(false);
        block1.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Dynamic;
        block1.GetComponent<Rigidbody2D>().AddForce(new Vector2(20, 30));
        block2.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Dynamic;
        block2.GetComponent<Rigidbody2D>().AddForce(new Vector2(60, 50));
        block3.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Dynamic;
        block3.GetComponent<Rigidbody2D>().AddForce(new Vector2(40, 30));
        block4.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Dynamic;
        block4.GetComponent<Rigidbody2D>().AddForce(new Vector2(80, 40));
    }
    public void ResetAll()
    {
        foreach(Transform item in transform)
        {
            Destroy(item.gameObject);
        }
        trigger.SetActive(true);
        // The blocks are made static again before being moved, so physics no longer carries them
        // away from the restored positions.
        block1.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Static;
        block2.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Static;
        block3.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Static;
        block4.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Static;
        block1.transform.localPosition = new Vector3(-0.6780002f, -0.169f, 0);
        block2.transform.localPosition = new Vector3(-0.3670002f, -0.169f, 0);
        block3.transform.localPosition = new Vector3(-0.6780002f, 0.137f, 0);
        block4.transform.localPosition = new Vector3(-0.367f, 0.137f, 0);
        blockCollider.SetActive(true);
        GenerateBall();
    }
}

/*
 * Spawns a ball under this object on Start and again each time more than 3 seconds pass. The
 * previous ball is destroyed first, so only one spawned ball exists at a time.
 */
using UnityEngine;

public class W2L21BallGenerator : MonoBehaviour
{
    public GameObject ballPrefab;
    public Vector3 pos;
    float timePassed;
    bool startGenerating;
    GameObject ball;

    public void StartGeneratingBalls() {
        startGenerating = true;
        GenerateBall();
        timePassed = 0;
    }
    void Start()
    {
        StartGeneratingBalls();
    }

    void Update()
    {
        if (!startGenerating)
            return;

        timePassed += Time.deltaTime;
        if(timePassed > 3) 
        {
            GenerateBall();
        }
    }
    void GenerateBall() {
        if (ball != null)
            Destroy(ball);
        // pos is used as a world position, even though the ball is parented to this object.
        ball = Instantiate(ballPrefab, pos, Quaternion.identity, transform);
        timePassed = 0;
    }
}

/*
 * Spawns a ball under this object every 5 seconds through a self-rescheduling Invoke. ResetAll
 * clears all children and restarts that chain.
 */
using UnityEngine;

public class BallGeneratorLevel20 : MonoBehaviour
{
    public GameObject ballPrefab;
    GameObject ball;

    void Start()
    {
        GenerateBall();
    }
    void GenerateBall()
    {
        ball = Instantiate(ballPrefab, transform);
        ball.GetComponent<Animation>().Play("W2Level20BallAnim");
        Invoke("GenerateBall", 5f);
    }
    public void ResetAll()
    {
        // The pending call is cancelled first, so the GenerateBall call below does not start a
        // second, parallel chain.
        CancelInvoke("GenerateBall");
        foreach (Transform item in transform)
        {
            Destroy(item.gameObject);
        }
        GenerateBall();
    }
}

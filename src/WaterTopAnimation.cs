/*
 * Scrolls the object right at moveSpeed units per second and jumps it back to its Start position
 * once its local x reaches endX, so it loops.
 */
using UnityEngine;

public class WaterTopAnimation : MonoBehaviour
{
    public Vector3 startPos;
    public float endX; 
    public float moveSpeed;
    void Start()
    {
        startPos = transform.position;
    }

    // Update is called once per frame
    void Update()
    {
        transform.position = transform.position + new Vector3(moveSpeed * Time.deltaTime, 0, 0);
        // The check uses local x, while the move and the reset use world positions.
        if(transform.localPosition.x >= endX) {
            transform.position = startPos;
        }
    }
}

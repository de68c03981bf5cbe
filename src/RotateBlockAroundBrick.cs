using UnityEngine;

/// <summary>
/// Circles the block around its brick, RotateSpeed radians a second; 0 stops it.
/// </summary>
public class RotateBlockAroundBrick : MonoBehaviour
{
    public Transform brick;
    public float RotateSpeed;
    float angle;
    float radius;

    void Start()
    {
        angle = Mathf.Atan2(transform.position.y - brick.position.y, transform.position.x - brick.position.x);
        radius = Vector2.Distance(transform.position, brick.position);
    }

    void Update()
    {
        angle += RotateSpeed * Time.deltaTime;
        transform.position = brick.position + new Vector3(Mathf.Cos(angle), Mathf.Sin(angle), 0) * radius;
    }
}

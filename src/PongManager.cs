using UnityEngine;

/// <summary>
/// Moves the pong platform sideways at the speed the player's buttons give it.
/// </summary>
public class PongManager : MonoBehaviour
{
    float speed;

    public void SetSpeed(float _speed)
    {
        speed = _speed;
    }

    void Update()
    {
        transform.position += new Vector3(speed * Time.deltaTime, 0, 0);
    }
}

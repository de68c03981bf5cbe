using UnityEngine;

public class RotateCircularSpike : MonoBehaviour
{
    /// <summary>
    /// Degrees a second; 0 stops the spin.
    /// </summary>
    public float rotateSpeed;

    void Update()
    {
        transform.Rotate(0, 0, rotateSpeed * Time.deltaTime);
    }
}

using UnityEngine;

public class CameraShake : MonoBehaviour
{
    //Transform of the GameObject you want to shake
    public Transform camTransform;

    //How long the object should shake for.
    public float shakeDuration = 0f;

    //Amplitude of the shake. A larger value shakes the camera harder.
    public float shakeAmount = 0.7f;
    public float decreaseFactor = 1.0f;
    /// <summary>
    /// The last CameraShake to wake becomes the shared instance.
    /// </summary>
    public static CameraShake _instance;

    Vector3 originalPos;

    void Awake()
    {
        _instance = this;
        if (camTransform == null)
        {
            camTransform = GetComponent(typeof(Transform)) as Transform;
        }
    }

    void OnEnable()
    {
        // The rest position is captured on enable; the camera is snapped back to it each frame
        // while idle.
        originalPos = camTransform.localPosition;
    }

    void Update()
    {
        if (shakeDuration > 0)
        {
            // Offset up to shakeAmount in any direction, z included.
            camTransform.localPosition = originalPos + Random.insideUnitSphere * shakeAmount;

            // With shakeDuration 0.5 and decreaseFactor 1 the shake lasts about 0.5 s.
            shakeDuration -= Time.deltaTime * decreaseFactor;
        }
        else
        {
            shakeDuration = 0f;

            // While dontResetCamera is set, the camera stays wherever it is instead of snapping
            // back.
            if (!GameManager.instance.dontResetCamera)
            {
                camTransform.localPosition = originalPos;
            }
        }
    }
}

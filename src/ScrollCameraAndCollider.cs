using UnityEngine;

/// <summary>
/// Scrolls the main camera along the level, carrying this object and its collider with it.
/// </summary>
public class ScrollCameraAndCollider : MonoBehaviour
{
    public float scrollSpeed;
    public Vector3 startPos;
    bool scrolling;

    public void StartScrollingCamera()
    {
        scrolling = true;
        // CameraShake would snap the camera back each frame while this is off.
        GameManager.instance.dontResetCamera = true;
    }

    void Update()
    {
        if (!scrolling)
            return;

        Vector3 step = new Vector3(scrollSpeed * Time.deltaTime, 0, 0);
        Camera.main.transform.position += step;
        transform.position += step;
    }

    public void ResetAll()
    {
        scrolling = false;
        transform.localPosition = startPos;
        GameManager.instance.dontResetCamera = false;
    }
}

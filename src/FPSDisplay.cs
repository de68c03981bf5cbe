/*
 * Caps the target frame rate at 60, then draws the smoothed frame time and frames per second at
 * the top left through OnGUI.
 */
using UnityEngine;

public class FPSDisplay : MonoBehaviour
{
    float deltaTime = 0.0f;

    void Awake()
    {
        Application.targetFrameRate = 60;
    }

    void Update()
    {
        // This is a moving average that moves 10% toward each new frame time: 0.016 followed by a
        // 0.026 frame gives 0.017.
        deltaTime += (Time.unscaledDeltaTime - deltaTime) * 0.1f;
    }

    void OnGUI()
    {
        int w = Screen.width, h = Screen.height;

        GUIStyle style = new GUIStyle();

        // Integer division: a screen height of 1080 gives a 21-pixel row and font size.
        Rect rect = new Rect(0, 0, w, h * 2 / 100);
        style.alignment = TextAnchor.UpperLeft;
        style.fontSize = h * 2 / 100;
        style.normal.textColor = Color.white;
        float msec = deltaTime * 1000.0f;
        // For example, a smoothed 0.017 s gives 17.0 ms and about 59 fps.
        float fps = 1.0f / deltaTime;
        string text = string.Format("{0:0.0} ms ({1:0.} fps)", msec, fps);
        GUI.Label(rect, text, style); 
    }


}

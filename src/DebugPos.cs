using UnityEngine;

/// <summary>
/// An empty component, so attaching it changes nothing.
/// </summary>
public class DebugPos : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
    }
}

/*
 * Test pauses play in the Unity editor through Debug.Break when called.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class testScript : MonoBehaviour
{
    public void Test()
    {
        Debug.Break();
    }

   
}

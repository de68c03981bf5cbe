/*
 * Passes this object's name to AnimationTriggerManager, with true when a Player-tagged collider
 * enters this trigger and false when it leaves.
 */
using UnityEngine;

public class W2L14WaterOnOff : MonoBehaviour
{
    private void OnTriggerEnter2D(Collider2D collision)
    {
        Debug.Log("DFsd");
        if (collision.tag == "Player") {
            AnimationTriggerManager.instance.W2L14WaterPipeSet(gameObject.name, true);
        }
    }
    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.tag == "Player") {
            AnimationTriggerManager.instance.W2L14WaterPipeSet(gameObject.name, false);
        }
    }
}

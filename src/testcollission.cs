/*
 * Receives 2D trigger entries on this object but does nothing with them.
 */
using UnityEngine;

public class testcollission : MonoBehaviour
{
   
    private void OnTriggerEnter2D(Collider2D collision)
    {
    }
}

/*
 * Shows this object's sprite once an object whose name contains "Character" collides with it, and
 * never hides it again.
 */
using UnityEngine;

public class ShowSpriteOnPlayer : MonoBehaviour
{

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.name.Contains("Character")) {
            GetComponent<SpriteRenderer>().enabled = true;
        }
    }

}

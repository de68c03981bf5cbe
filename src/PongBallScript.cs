using UnityEngine;

/// <summary>
/// A ball shot from the pong platform; a brick it hits loses its collider and sprite until the
/// level resets.
/// </summary>
public class PongBallScript : MonoBehaviour
{
    public void AddForceAndBegin()
    {
        PlayerManager playerManager = GameManager.instance.playerManager;
        GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Dynamic;
        GetComponent<Rigidbody2D>().AddForce(new Vector2(playerManager.ballForceX, playerManager.ballForceY), ForceMode2D.Impulse);
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.name.Contains("Brick"))
        {
            collision.gameObject.GetComponent<BoxCollider2D>().enabled = false;
            collision.gameObject.GetComponent<SpriteRenderer>().enabled = false;
            AnimationTriggerManager.instance.AddBrickToList(collision.gameObject);
        }
    }
}

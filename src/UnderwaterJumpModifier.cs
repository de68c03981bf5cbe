using UnityEngine;

/// <summary>
/// Shapes the swim as JumpModifier shapes the jump: a stroke's rise fades, the sink is held to a
/// slow drift, and a crouch dash pulls down harder while dashTimeLeft lasts.
/// </summary>
public class UnderwaterJumpModifier : MonoBehaviour
{
    Rigidbody2D rb;
    PlayerManager playerManager;
    public float dashTimeLeft;

    void Awake()
    {
        rb = GetComponent<Rigidbody2D>();
        playerManager = GetComponent<PlayerManager>();
    }

    void FixedUpdate()
    {
        if (dashTimeLeft > 0)
        {
            dashTimeLeft -= Time.deltaTime;
            rb.velocity += Vector2.up * Physics2D.gravity.y * playerManager.crouchGravityModifer * Time.deltaTime;
        }
        else if (rb.velocity.y > 0)
        {
            rb.velocity += Vector2.up * Physics2D.gravity.y * playerManager.gravityModifier * Time.deltaTime;
        }
        else if (rb.velocity.y < -playerManager.minGravitySwimming)
        {
            rb.velocity = new Vector2(rb.velocity.x, -playerManager.minGravitySwimming);
        }
    }
}

/*
 * Reshapes 2D jump arcs by adding extra gravity on each physics step. One amount applies while
 * falling, and a separate amount applies while still rising once the player's jump button is
 * released.
 */
using UnityEngine;


public class JumpModifier : MonoBehaviour {
	Rigidbody2D rb;
	public float fallMultiplier;
	public float jumpModifier;
	public PlayerManager playerManager; 

	void Awake () {
		rb = GetComponent<Rigidbody2D>();
		playerManager=GetComponent<PlayerManager>();
	}

	void FixedUpdate()
	{
		if (rb.velocity.y < 0)
		{
			// A multiplier of 1 adds nothing, and a multiplier of 2 doubles the effective pull.
			rb.velocity += Vector2.up * Physics2D.gravity.y * (fallMultiplier - 1) * Time.deltaTime;
		}
		else if (rb.velocity.y > 0 && !playerManager.jumpButtonPressed)
		{
			rb.velocity += Vector2.up * Physics2D.gravity.y * (jumpModifier - 1) * Time.deltaTime;
		}
	}
	void Update ()
	{
	
	}
}

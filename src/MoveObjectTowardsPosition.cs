/*
 * Slides an object toward a player while keeping its own y, with the target x capped at -1.852 so
 * the object goes no further right than that. Update recomputes the target from the player's live
 * position every frame and stops on reaching it. ResetAll stops the movement and returns the
 * object to a fixed local spot.
 */
using UnityEngine;

public class MoveObjectTowardsPosition : MonoBehaviour {
	public float speed;
	public Vector3 targetPos;
	bool shouldMove;
	Transform player;

	public void MoveTowardsPlayer (Vector3 _pos, Transform _player) {
		if (_pos.x > -1.852f)
		{
			targetPos = new Vector3(-1.852f, transform.position.y, 0f);
		}
		else
		{
			targetPos = new Vector3(_pos.x, transform.position.y, 0f);
		}
		shouldMove = true;
		player = _player;
	}
	public void ResetAll()
	{
		shouldMove = false;
		transform.localPosition = new Vector3(-3.852f, 0.388f, 0f);
	}
	void Update () {
		if (!shouldMove)
		{
			return;
		}
		if (player.position.x > -1.852f)
		{
			targetPos = new Vector3(-1.852f, transform.position.y, 0f);
		}
		else
		{
			targetPos = new Vector3(player.position.x, transform.position.y, 0f);
		}
	transform.position = Vector3.MoveTowards(transform.position, targetPos, speed * Time.deltaTime);
		if (transform.position == targetPos)
			{
				shouldMove = false;
			}
	}
}

/*
 * Moves the object through its children's world positions and then destroys the object after the
 * last one. The points are captured once in StartMoving because the children travel with the
 * object. At each point the rotation is 0 when x changes between consecutive points and 90 degrees
 * about z when x stays the same. StartMoving throws if there are no children.
 */
using UnityEngine;

public class MovePipeWater: MonoBehaviour {

	Vector3[] points;

	Vector3 nextPoint;
	public Transform starParticle;
	public float moveSpeed;
	int currentIndex;
	bool activated;
	public bool iceBlocks;
	bool isMoving;

	public void StartMoving () {
			points = new Vector3[transform.childCount];

		for (int x = 0; x < transform.childCount; x++)
		{
			points[x] = transform.GetChild(x).position;

		}
			nextPoint = points[0];
			currentIndex = 0;
		isMoving = true;
	}
	void Update () {
		if(!isMoving)
		{
			return;
		}
		
			transform.position = Vector3.MoveTowards(transform.position, nextPoint, moveSpeed * Time.deltaTime);
		if (transform.position == nextPoint)
		{
			currentIndex++;
			if (currentIndex >= transform.childCount)
			{
				isMoving = false;
				Destroy(gameObject);
				return;
			}
			nextPoint = points[currentIndex];
			if (nextPoint.x != points[currentIndex - 1].x)
			{
				transform.rotation = Quaternion.Euler(0f,0f,0f);
			}
			else
			{
				transform.rotation = Quaternion.Euler(0f,0f,90f);
			}
		}

	}

}

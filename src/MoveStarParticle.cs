/*
 * Loops a separate particle transform forever through the world positions of this object's first
 * four children, wrapping from the fourth back to the first. When iceBlocks is set, the first
 * collision calls a scale decrement on AnimationTriggerManager, and Activate re-arms it.
 */
using UnityEngine;

public class MoveStarParticle : MonoBehaviour {
	Vector3[] points = new Vector3[4];
	Vector3 nextPoint;
	public Transform starParticle;
	public float moveSpeed;
	int currentIndex;
	bool activated;
	public bool iceBlocks;

	void Start () {
		points[0] = transform.GetChild(0).position;
		points[1] = transform.GetChild(1).position;
		points[2] = transform.GetChild(2).position;
		points[3] = transform.GetChild(3).position;
			nextPoint = points[0];
			currentIndex = 0;
	}

	// Update is called once per frame
	void Update () {
		starParticle.position = Vector3.MoveTowards(starParticle.position, nextPoint, moveSpeed * Time.deltaTime);
		// The exact comparison works because MoveTowards returns the target itself once it is
		// within one step.
		if (starParticle.position == nextPoint)
		{
			currentIndex++;
			if (currentIndex >= 4)
				currentIndex = 0;
			nextPoint = points[currentIndex];
		}
	}
	void OnCollisionEnter2D (Collision2D collision) {
		if (!iceBlocks)
			return;
		if (!activated)
		{
			AnimationTriggerManager.instance.W1L11DecrementScale();
			activated = true;
		}
	}
	public void Activate()
	{
		activated = false;
	}
}

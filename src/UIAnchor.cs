/*
 * Keeps a UI element pinned over a world object after that object has moved each frame. It
 * converts the followed point from world space to viewport space and then to canvas units.
 */
using UnityEngine;

public class UIAnchor : MonoBehaviour
{
	public Transform objectToFollow;
	public Vector3 localOffset;
	public Vector3 screenOffset;
	public Vector3 screenOffsetLeft;
	public Vector3 screenOffsetRight;

	private RectTransform _myCanvas;
	public bool isHealthBar;

	void Start()
	{
		_myCanvas = GetComponentInParent<Canvas>().GetComponent<RectTransform>();
	}

	// Update is called once per frame
	void LateUpdate()
	{
		// Anchors that are not health bars swap their offset by facing: a negative x scale picks
		// screenOffsetLeft, and anything else picks screenOffsetRight.
		if (!isHealthBar)
		{
			if (objectToFollow.localScale.x < 0)
			{
				localOffset = screenOffsetLeft;
			}
			else
			{
				localOffset = screenOffsetRight;
			}
		}
		var worldPosition = objectToFollow.TransformPoint(localOffset);
		var viewPosition = Camera.main.WorldToViewportPoint(worldPosition);

		// Shifts viewport 0..1 to -0.5..0.5 and then scales it by the canvas size; e.g. viewport x
		// 0.75 on an 800-wide canvas gives 0.25 × 800 = 200.
		viewPosition -= 0.5f * Vector3.one;
		viewPosition.z = 0;

		var scale = _myCanvas.rect;

		viewPosition.x *= scale.width;
		viewPosition.y *= scale.height;

		transform.localPosition = viewPosition + screenOffset;
	}
}

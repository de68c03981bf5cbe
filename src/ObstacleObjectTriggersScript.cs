/*
 * Forwards the ball-reached-left-end event to the shared AnimationTriggerManager instance.
 */
using UnityEngine;


public class ObstacleObjectTriggersScript : MonoBehaviour {

	public void TriggerAnEventWhenBallReachedLeftEnd()
	{
		AnimationTriggerManager.instance.TurnOnTriggerWhenBallReachedLeftEnd();
	}
	
}

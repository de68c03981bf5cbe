/*
 * Forwards an animation event to the shared AnimationTriggerManager instance.
 */
using UnityEngine;

public class AnimationEventsHandler : MonoBehaviour
{
    public void StopFireStickAndBreak()
    {
        AnimationTriggerManager.instance.W2L13FireBallStopAndBreak();
    }

}

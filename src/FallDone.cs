/*
 * Animation event hooks that forward to AnimationTriggerManager to start the next animations.
 */
using UnityEngine;

public class FallDone : MonoBehaviour
{
    public void PlaySpikeLeftToRight()
    {
        AnimationTriggerManager.instance.W2L8PlaySpikeLeftToRightAnim();
    }

    public void PlayBrickWithButtonFall()
    {
        AnimationTriggerManager.instance.W2L8PlayBrickWithButton();
    }
}

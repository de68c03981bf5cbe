/*
 * A trigger-driven button that plays down and up animations. Depending on its object name, it
 * either fires a one-time wall fall, or shows the level 10 obstacles while pressed and hides them
 * on release.
 */
using UnityEngine;

public class PressingButtonScript : MonoBehaviour
{
    Animation animation;

    public  BoxCollider2D boxCollider2D;

    public bool played;

    private void Awake()
    {
        animation = GetComponent<Animation>();
    }

    public void OnTriggerEnter2D(Collider2D collision)
    {
        if(name == "PressingButtonW2L10")
        {
            // The named button latches: after its first press, later enters and exits do nothing
            // until ResetButton clears played.
            if (played)
                return;

            animation.Play("buttonDownAnim");
            boxCollider2D.enabled = false;
            AnimationTriggerManager.instance.W2L8TimeForWallToFall();
            played = true ;
        }
        else
        {
            animation.Play("buttonDownAnim");
            AnimationTriggerManager.instance.ShowLevel10Obstacles();
            // Disabling the collider after a press keeps it from retriggering while it stays held
            // down.
            boxCollider2D.enabled = false;
        }

    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        if (name == "PressingButtonW2L10")
        {
            if (played)
                return;

            animation.Play("buttonUpAnim");
            boxCollider2D.enabled = true;
        }
        else
        {
            animation.Play("buttonUpAnim");
            AnimationTriggerManager.instance.HideLevel10Obstacles();
            boxCollider2D.enabled = true;
        }

    }

    public void ResetButton()
    {
        played = false;
        boxCollider2D.enabled = true;
        // Puts the first child back at its unpressed local height.
        transform.GetChild(0).transform.localPosition = new Vector3(0, 0.35f, 0);
    }

}

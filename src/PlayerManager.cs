/*
 * Drives a 2D platformer character through four control modes: walking, swimming, submarine and
 * wings. Public button methods only set or clear input flags, and a few act at once, such as jumps
 * and the underwater dash. Each frame, Update raycasts for walls and ground, updates grounded and
 * a coyote-time countdown, and turns the direction flags into a horizontal speed and a facing. It
 * then hands off to the handler for the current mode. SwitchControls reconfigures components,
 * colliders, gravity and speed caps for a mode. Trigger and collision callbacks handle level
 * exits, breathing zones, pickups, hazards and death, and ResetPlayer returns the character to a
 * playable state.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class PlayerManager : MonoBehaviour
{
    /// <summary>
    /// The selected value decides which Handle*Controls method Update calls each frame and which
    /// setup branch SwitchControls runs.
    /// </summary>
    public enum CurrentControls { normal, underWater, submarine, wings };

    public float jumpForce;
    public float jumpTime;
    /// <summary>
    /// Refilled to jumpTime in Start and on every grounded frame in normal mode, and zeroed when
    /// the jump button is released.
    /// </summary>
    public float jumpTimeCounter;
    public float moveForce;
    /// <summary>
    /// Recomputed every Update from three downward rays, so it lags physics by at most one frame.
    /// </summary>
    public bool grounded;
    public LayerMask whatIsGround;
    /// <summary>
    /// Cleared whenever an upward jump velocity is applied and set again by JumpButtonUp.
    /// </summary>
    public bool stoppedJumping;
    public Transform groundCheck;
    public Transform groundCheckLeft;
    public Transform groundCheckRight;
    public float groundCheckRadius;
    /// <summary>
    /// Cached in Start; Update and the jump methods use it, so they depend on Start having run
    /// first.
    /// </summary>
    Rigidbody2D rb;

    /// <summary>
    /// These four flags are the only link between input and movement: the Down/Up methods set them
    /// and Update reads them every frame.
    /// </summary>
    public bool jumpButtonPressed;
    public bool leftButtonPressed;
    public bool rightButtonPressed;
    public bool crouchButtonPressed;

    public bool canCrouch;
    public Animator playerAnimator;
    public SpriteRenderer playerSprite;

    /// <summary>
    /// Tilt in degrees picked each submarine frame (30, -30 or -10) and negated when the submarine
    /// faces left.
    /// </summary>
    public float submarineTargetAngle;
    public BoxCollider2D normalBoxCollider;
    public BoxCollider2D crouchBoxCollider;

    public GameObject submarineImage;

    /// <summary>
    /// Shown in normal and underwater modes and hidden in submarine mode, where submarineImage
    /// replaces them.
    /// </summary>
    public GameObject[] allBodyParts;

    public BoxCollider2D swimmingBoxCollider;

    public CurrentControls currentControls;

    /// <summary>
    /// Length of the side rays; a hit within it cancels any horizontal speed toward that side.
    /// </summary>
    public float distLeftRightRay;
    RaycastHit2D rightRayHit;
    RaycastHit2D leftRayHit;

    RaycastHit2D playerGroundRayLeft;
    RaycastHit2D playerGroundRayRight;
    RaycastHit2D playerGroundRayCenter;

    public float deathRotateSpeed;

    public GameObject ballPrefab;
    public float ballForceX;
    public float ballForceY;

    /// <summary>
    /// Set on touching a PongJoystick trigger. While it is true, horizontal input drives the
    /// platform, crouch fires a ball and jump detaches the player.
    /// </summary>
    bool stuckAtPongPlatform;
    public GameObject pongPlatform;
    public PongManager pongPlatformManager;
    /// <summary>
    /// Parent restored when the player leaves the pong platform and in ResetPlayer.
    /// </summary>
    public Transform realParent;

    public float distToDetectGround;

    /// <summary>
    /// Coyote-time countdown. It is refilled to maxTimeToJumpAfterGrounded on every grounded frame
    /// and counts down in the air. With a maximum of 0.1 at 60 fps, NormalJump still accepts a jump
    /// for about six frames after walking off a ledge.
    /// </summary>
    public float lastGroundedTime;
    public float maxTimeToJumpAfterGrounded;

    /// <summary>
    /// Used only in submarine mode, one per facing; the left/right input swaps which one is
    /// enabled.
    /// </summary>
    public PolygonCollider2D rightPollygonCollider;
    public PolygonCollider2D leftPollygonCollider;

    public float slowDownSpeedIce;
    /// <summary>
    /// When set, HandleNormalControls hands every frame to IceControls instead of moving the player
    /// directly.
    /// </summary>
    public bool onIce;
    Animation wingsAnimation;

    public float maxDashTime;
    /// <summary>
    /// Sliding velocity on ice. It eases toward moveSpeed at iceAcceleration per second and decays
    /// at iceDeacceleration per second when there is no single direction.
    /// </summary>
    float iceSpeed;
    public float iceAcceleration;
    public float iceDeacceleration;
    float timePressedButton;

    public float upSpeedSubmarine;
    /// <summary>
    /// Vertical speed in units per second for submarine and wings modes, added straight to the
    /// position rather than through the rigidbody.
    /// </summary>
    public float upSpeed;

    /// <summary>
    /// Checked only by HandleNormalControls, so it suspends walking, ice and buffered jumps but no
    /// other mode.
    /// </summary>
    public bool ignoreControls;
    /// <summary>
    /// Horizontal speed set to plus or minus maxMoveSpeed while a direction is held. Each handler
    /// zeroes it when both or neither directions are held, and the side rays zero it against walls.
    /// </summary>
    float moveSpeed;
    public float maxMoveSpeed;

    /// <summary>
    /// Buffered jump. It is set when jump is pressed in the air after coyote time has run out, used
    /// on the first grounded frame in normal or ice controls, and cleared on release, so the button
    /// must still be held when landing.
    /// </summary>
    bool jumpPressedButNotJumped;

    public Sprite groundSprite;
    public Sprite underWaterSprite;
    public Sprite submarineSprite;

    public GameObject submarineEmpty;

    /// <summary>
    /// Set by GameOver to spin the body; Update applies it before its early returns, so the spin
    /// continues after death and after the game stops.
    /// </summary>
    bool rotate = false;

    /// <summary>
    /// Vertical velocity set by an underwater jump; underWaterCrouchForceY is the impulse applied
    /// by an underwater crouch press.
    /// </summary>
    public float underWaterForceY;
    public float underWaterCrouchForceY;

    public float gravityModifier;
    public float timeModified;

    /// <summary>
    /// Force the ConstantForce2D uses for constantForceModifyTime seconds after an underwater jump,
    /// before ResetGravity restores the usual pull.
    /// </summary>
    public float constantForceJump;
    public float constantForceModifyTime;

    public float minGravitySwimming;
    public float crouchGravityModifer;
    public float timeForCrouchGravity;


    /// <summary>
    /// Once true, Update skips all movement and the hazard and pong-ball handlers skip killing
    /// again.
    /// </summary>
    public bool dead;
    public Transform pongBallParent;

    /// <summary>
    /// While true, Obstacle, SpikeBall and BombExplosion triggers return before any death handling.
    /// </summary>
    public bool canDie;
    bool canUseFinishTag;
    /// <summary>
    /// The last FinishTag trigger touched. It is disabled on contact and re-enabled two seconds
    /// later or when another finish is touched, so one exit cannot call LoadNextLevel repeatedly
    /// while overlapping.
    /// </summary>
    public GameObject finishCollider;
    /// <summary>
    /// Passes the serialized starting mode to SwitchControls so components, colliders and gravity
    /// match it before the first Update.
    /// </summary>
    void Start()
    {
        canUseFinishTag = true;
        jumpTimeCounter = jumpTime;
        rb = GetComponent<Rigidbody2D>();
        if (currentControls == CurrentControls.normal)
            SwitchControls(CurrentControls.normal);
        else if (currentControls == CurrentControls.underWater)
            SwitchControls(CurrentControls.underWater);
        else if (currentControls == CurrentControls.submarine)
            SwitchControls(CurrentControls.submarine);
        else
            SwitchControls(CurrentControls.wings);
    }

    void Update()
    {
        // Placed before the running and dead checks so the death spin started by GameOver keeps
        // playing while the game-over state is shown.
        if (rotate)
            transform.Rotate(0, 0, deathRotateSpeed * Time.deltaTime);

        // While the game is paused or over, only the walk sound is stopped, and no input or
        // movement is processed.
        if (!GameManager.instance.gameRunning)
        {
            SoundManager._instance.StopCharacterWalkClip();
            return;
        }
        if (dead)
            return;

        // The rays follow transform.right, which turns with the submarine tilt but not with the
        // mirrored x scale, so while upright they always probe world right and left.
        rightRayHit = Physics2D.Raycast(transform.position, transform.right, distLeftRightRay, whatIsGround);
        leftRayHit = Physics2D.Raycast(transform.position, -transform.right, distLeftRightRay, whatIsGround);


        // Three parallel rays from the centre and both edges; any single hit counts as grounded,
        // so standing partly over a ledge still counts.
        playerGroundRayCenter = Physics2D.Raycast(groundCheck.position, Vector3.down, distToDetectGround, whatIsGround);
        playerGroundRayLeft = Physics2D.Raycast(groundCheckLeft.position, Vector3.down, distToDetectGround, whatIsGround);
        playerGroundRayRight = Physics2D.Raycast(groundCheckRight.position, Vector3.down, distToDetectGround, whatIsGround);

        if (playerGroundRayCenter || playerGroundRayLeft || playerGroundRayRight)
        {
            grounded = true;
            lastGroundedTime = maxTimeToJumpAfterGrounded;
        }
        else
            grounded = false;

        // Only counts down while airborne and can end slightly below zero; NormalJump only tests
        // for a value above zero.
        if (!grounded && lastGroundedTime > 0)
            lastGroundedTime -= Time.deltaTime;

        // If both directions are held, right is processed second and wins here, but each mode
        // handler then zeroes moveSpeed for that case.
        if (leftButtonPressed)
        {
            moveSpeed = -maxMoveSpeed;
            if (currentControls == CurrentControls.submarine)
            {
                // The submarine faces left by mirroring the fourth child and swapping polygon
                // colliders, keeping the root scale positive; other modes face left by flipping
                // the root x scale to -0.7.
                transform.localScale = new Vector3(0.7f, 0.7f, 1);
                transform.GetChild(3).localScale = new Vector3(-1, 1, 1);
                rightPollygonCollider.enabled = false;
                leftPollygonCollider.enabled = true;
            }
            else
                transform.localScale = new Vector3(-0.7f, 0.7f, 1);
        }
        if (rightButtonPressed)
        {
            moveSpeed = maxMoveSpeed;
            if (currentControls == CurrentControls.submarine)
            {
                rightPollygonCollider.enabled = true;
                leftPollygonCollider.enabled = false;
                transform.GetChild(3).localScale = new Vector3(1, 1, 1);
                transform.localScale = new Vector3(0.7f, 0.7f, 1);
            }
            else
                transform.localScale = new Vector3(0.7f, 0.7f, 1);
        }

        // For example, holding right with a wall closer than distLeftRightRay leaves moveSpeed at
        // 0 for this frame, so the player does not push into the wall.
        if (rightRayHit && moveSpeed > 0)
            moveSpeed = 0;

        if (leftRayHit && moveSpeed < 0)
            moveSpeed = 0;

        // Each handler reads the moveSpeed just computed; wings is the fallback for any other mode
        // value.
        if (currentControls == CurrentControls.normal)
            HandleNormalControls();
        else if (currentControls == CurrentControls.underWater)
            HandleUnderWaterControls();
        else if (currentControls == CurrentControls.submarine)
            HandleSubmarineControls();
        else
            HandleWingsControls();
    }

    /// <summary>
    /// Preset pair of ice rates; ResetPlayer puts both back to 6.
    /// </summary>
    public void SetW1L12IceValues()
    {
        iceAcceleration = 6;
        iceDeacceleration = 2.2f;
    }

    /// <summary>
    /// Another preset pair, with faster braking than the one above.
    /// </summary>
    public void SetW1L11IceValues()
    {
        iceAcceleration = 7;
        iceDeacceleration = 5f;
    }

    /// <summary>
    /// Ice variant of normal walking. It consumes a buffered jump, eases iceSpeed toward moveSpeed,
    /// brakes when no single direction is held or crouch is held, swaps crouch colliders and moves
    /// by iceSpeed. With acceleration 6 and moveSpeed 2.2, reaching full speed from rest takes
    /// about 0.37 s.
    /// </summary>
    public void IceControls()
    {
        if (jumpPressedButNotJumped && grounded)
        {
            jumpPressedButNotJumped = false;
            rb.velocity = new Vector2(rb.velocity.x, jumpForce);
            stoppedJumping = false;
            SoundManager._instance.PlayCharacterActionClip(SoundManager._instance.jumpSound);
        }

        if (!crouchButtonPressed)
        {
            if (rightButtonPressed)
            {
                // Clamping also snaps down from above. Reversing from -2.2 to 2.2 at acceleration
                // 6 takes about 0.73 s, which is the slide feel.
                if (iceSpeed < moveSpeed)
                    iceSpeed += Time.deltaTime * iceAcceleration;
                else
                    iceSpeed = moveSpeed;

                playerAnimator.SetBool("isRunning", true);
            }

            if (leftButtonPressed)
            {
                if (iceSpeed > moveSpeed)
                    iceSpeed -= Time.deltaTime * iceAcceleration;
                else
                    iceSpeed = moveSpeed;

                playerAnimator.SetBool("isRunning", true);
            }
        }

        // Equality covers both held and neither held. Inside a plus or minus 0.1 band, the speed
        // snaps to zero so braking cannot overshoot and oscillate.
        if ((leftButtonPressed == rightButtonPressed) || crouchButtonPressed)
        {
            if (iceSpeed > 0.1f)
                iceSpeed -= Time.deltaTime * iceDeacceleration;
            else if (iceSpeed < -0.1f)
                iceSpeed += Time.deltaTime * iceDeacceleration;
            else
                iceSpeed = 0;

            playerAnimator.SetBool("isRunning", false);
        }

        if (crouchButtonPressed)
        {
            playerAnimator.SetBool("isCrouching", true);
            playerAnimator.SetBool("isRunning", false);
            normalBoxCollider.enabled = false;
            crouchBoxCollider.enabled = true;
        }
        else
        {
            playerAnimator.SetBool("isCrouching", false);
            normalBoxCollider.enabled = true;
            crouchBoxCollider.enabled = false;
        }

        // Uses smoothDeltaTime, unlike normal walking, which smooths out frame-time spikes in the
        // slide.
        transform.position += new Vector3(iceSpeed * Time.smoothDeltaTime, 0, 0);
    }

    public void HandleNormalControls()
    {
        // Returns before the ice branch as well, so ignoreControls freezes ice sliding too.
        if (ignoreControls)
            return;

        if (onIce)
        {
            IceControls();
            return;
        }
        // Landing with jump still held fires the buffered jump here; jumps pressed while grounded
        // were already applied by NormalJump.
        if (jumpPressedButNotJumped && grounded)
        {
            jumpPressedButNotJumped = false;
            rb.velocity = new Vector2(rb.velocity.x, jumpForce);
            stoppedJumping = false;
            SoundManager._instance.PlayCharacterActionClip(SoundManager._instance.jumpSound);
        }

        if (grounded)
        {
            jumpTimeCounter = jumpTime;
            canCrouch = true;
        }
        else
            canCrouch = false;

        // Crouching stops horizontal motion and swaps to the shorter collider; the else branch
        // restores the standing collider every frame.
        if (crouchButtonPressed)
        {
            moveSpeed = 0;
            playerAnimator.SetBool("isCrouching", true);
            playerAnimator.SetBool("isRunning", false);
            SoundManager._instance.StopCharacterWalkClip();

            normalBoxCollider.enabled = false;
            crouchBoxCollider.enabled = true;
        }
        else
        {
            playerAnimator.SetBool("isCrouching", false);
            normalBoxCollider.enabled = true;
            crouchBoxCollider.enabled = false;
        }

        if (!crouchButtonPressed)
        {
            // Both or neither direction held cancels movement; this is where the moveSpeed left
            // over from a previous frame is cleared.
            if (((leftButtonPressed && rightButtonPressed) || (!leftButtonPressed && !rightButtonPressed)))
            {
                moveSpeed = 0;
                playerAnimator.SetBool("isRunning", false);
                SoundManager._instance.StopCharacterWalkClip();
            }
            else
            {
                // On the pong platform, the player stays in its idle animation while moving the
                // platform.
                if (!stuckAtPongPlatform)
                {
                    if (grounded)
                    {
                        playerAnimator.SetBool("isRunning", true);
                        SoundManager._instance.PlayCharacterWalkClip();
                    }
                    else
                    {
                        playerAnimator.SetBool("isRunning", false);
                    }
                }
            }
        }

        if (!grounded)
        {
            SoundManager._instance.StopCharacterWalkClip();
        }

        // When on the platform, the player is parented to it, so the speed is passed to
        // PongManager.SetSpeed instead of moving the player.
        if (!stuckAtPongPlatform)
            transform.position += new Vector3(moveSpeed * Time.deltaTime, 0, 0);
        else
            pongPlatformManager.SetSpeed(moveSpeed);
    }

    /// <summary>
    /// Only horizontal motion is handled here; vertical motion comes from the ConstantForce2D and
    /// the impulses in UnderWaterJump and CrouchButtonDown. The running animation is forced off
    /// every frame. moveSpeed is only zeroed while crouchButtonPressed is false.
    /// </summary>
    public void HandleUnderWaterControls()
    {
        if (grounded)
        {
            canCrouch = true;
        }
        else
            canCrouch = false;

        playerAnimator.SetBool("isRunning", false);
        if (!crouchButtonPressed)
        {
            if (((leftButtonPressed && rightButtonPressed) || (!leftButtonPressed && !rightButtonPressed)))
            {
                moveSpeed = 0;
            }
        }

        if (!grounded)
        {
            SoundManager._instance.StopCharacterWalkClip();
        }

        transform.position += new Vector3(moveSpeed * Time.deltaTime, 0, 0);
    }

    /// <summary>
    /// Jump alone rises at upSpeedSubmarine, crouch alone dives at the same speed, and anything
    /// else sinks slowly at 0.7. The hull then eases toward a tilt matching that vertical motion.
    /// </summary>
    public void HandleSubmarineControls()
    {
        if (grounded)
        {
            canCrouch = true;
        }
        else
            canCrouch = false;

        if (jumpButtonPressed && crouchButtonPressed)
        {
            upSpeed = -0.7f;
        }
        else
          if (jumpButtonPressed)
        {
            upSpeed = upSpeedSubmarine;
            // Turns the constant force off while steering vertically, so only upSpeed moves the
            // submarine up or down.
            transform.GetComponent<ConstantForce2D>().enabled = false;
        }
        else
          if (crouchButtonPressed)
        {
            upSpeed = -upSpeedSubmarine;
            transform.GetComponent<ConstantForce2D>().enabled = false;
        }
        else
        {
            upSpeed = -0.7f;
        }

        if (((leftButtonPressed && rightButtonPressed) || (!leftButtonPressed && !rightButtonPressed)))
        {
            moveSpeed = 0;
            SoundManager._instance.StopCharacterWalkClip();
        }

        transform.position += new Vector3(moveSpeed * Time.smoothDeltaTime, upSpeed * Time.smoothDeltaTime, 0);
        
        // Only an active dive goes below -0.7, so a slow sink tilts -10 degrees and a dive tilts
        // -30.
        if(upSpeed > 0)
        submarineTargetAngle = 30;
        else if(upSpeed < -0.7)
            submarineTargetAngle = -30;
        else
            submarineTargetAngle = -10;

        if (transform.GetChild(3).localScale.x < 0)
            submarineTargetAngle = -submarineTargetAngle;
        Quaternion target = Quaternion.Euler(0f, 0f, submarineTargetAngle);
        // With a factor of deltaTime times 6, each 60 fps frame closes about 10 percent of the
        // remaining angle, giving an eased tilt.
        transform.rotation = Quaternion.Slerp(transform.rotation, target, Time.deltaTime * 6);
    }

    /// <summary>
    /// Like submarine mode, but with no dive: jump climbs at upSpeedSubmarine, jump plus crouch
    /// falls at 1.2, and otherwise the player rests when grounded and glides down at 1.2 in the
    /// air. On the ground, it plays the running animation and walk sound.
    /// </summary>
    public void HandleWingsControls()
    {
        if (grounded)
        {
            canCrouch = true;
        }
        else
            canCrouch = false;

        if (jumpButtonPressed && crouchButtonPressed)
        {
            upSpeed = -1.2f;
        }
        else
            if (jumpButtonPressed)
        {
            upSpeed = upSpeedSubmarine;
            transform.GetComponent<ConstantForce2D>().enabled = false;
        }
        else
        if (grounded)
            upSpeed = 0;
        else
            upSpeed = -1.2f;

        if (((leftButtonPressed && rightButtonPressed) || (!leftButtonPressed && !rightButtonPressed)))
        {
            moveSpeed = 0;
            SoundManager._instance.StopCharacterWalkClip();
        }

        transform.position += new Vector3(moveSpeed * Time.smoothDeltaTime, upSpeed * Time.smoothDeltaTime, 0);

        if (((leftButtonPressed && rightButtonPressed) || (!leftButtonPressed && !rightButtonPressed)))
        {
            playerAnimator.SetBool("isRunning", false);
            SoundManager._instance.StopCharacterWalkClip();
        }
        else
        {
            if (grounded)
            {
                playerAnimator.SetBool("isRunning", true);
                SoundManager._instance.PlayCharacterWalkClip();
            }
            else
                playerAnimator.SetBool("isRunning", false);
        }
    }

    /// <summary>
    /// Attaches the wing object slightly above the player's origin, switches to wings mode and
    /// starts its Animation. wingsAnimation must be assigned before Play is called.
    /// </summary>
    public void ActivateWings(GameObject wings)
    {
        wings.transform.SetParent(transform);
        wings.transform.localPosition = new Vector3(0, 0.07f, 0);
        wingsAnimation = wings.GetComponent<Animation>();
        SwitchControls(CurrentControls.wings);
        wingsAnimation.Play();
    }

    /// <summary>
    /// Rebuilds the per-mode setup. Normal uses gravity 1.4, speed 2.2 and the standing collider.
    /// Underwater uses no gravity, a constant force, speed 1.2, the swimming collider and the
    /// oxygen bar filled and shown. Submarine uses polygon colliders, hidden body parts, the fourth
    /// child and bombs, at speed 2.1. Wings only clears gravity and forces and hides the submarine
    /// image, keeping the current speed and colliders.
    /// </summary>
    public void SwitchControls(CurrentControls _controls)
    {
        currentControls = _controls;
        if (currentControls == CurrentControls.normal)
        {
            for (int i = 0; i < allBodyParts.Length; i++)
                allBodyParts[i].SetActive(true);

            // Zeroes the velocity so momentum from the previous mode does not carry into the new
            // one.
            GetComponent<Rigidbody2D>().velocity = Vector2.zero;
            transform.rotation = Quaternion.identity;
            transform.GetChild(3).gameObject.SetActive(false);
            GetComponent<JumpModifier>().enabled = true;
            maxMoveSpeed = 2.2f;
            GetComponent<Rigidbody2D>().gravityScale = 1.4f;
            GetComponent<PlayerOxygenBar>().enabled = false;
            GetComponent<UnderwaterJumpModifier>().enabled = false;
            transform.GetComponent<ConstantForce2D>().enabled = false;
            GetComponent<PlayerOxygenBar>().ShowHideOxygenLeftUI(false);
            GetComponent<Animator>().enabled = true;
            rightPollygonCollider.enabled = false;
            leftPollygonCollider.enabled = false;
            GetComponent<BoxCollider2D>().enabled = true;
            transform.localScale = new Vector3(0.7f, 0.7f, 1);
            GetComponent<DropBombs>().enabled = false;
            playerAnimator.SetBool("isSwimming", false);
            GetComponent<Animator>().SetBool("inSubmarine", false);
            transform.localScale = new Vector3(0.7f, 0.7f, 1);

            swimmingBoxCollider.enabled = false;
            normalBoxCollider.enabled = true;
            crouchBoxCollider.enabled = false;
        }
        else if (currentControls == CurrentControls.underWater)
        {
            for (int i = 0; i < allBodyParts.Length; i++)
                allBodyParts[i].SetActive(true);

            GetComponent<Rigidbody2D>().velocity = Vector2.zero;

            transform.rotation = Quaternion.identity;
            transform.GetChild(3).gameObject.SetActive(false);
            GetComponent<JumpModifier>().enabled = false;
            maxMoveSpeed = 1.2f;
            GetComponent<Rigidbody2D>().gravityScale = 0;
            transform.GetComponent<ConstantForce2D>().enabled = true;
            GetComponent<PlayerOxygenBar>().enabled = true;
            GetComponent<PlayerOxygenBar>().FillOxygen();
            GetComponent<PlayerOxygenBar>().ShowHideOxygenLeftUI(true);
            GetComponent<UnderwaterJumpModifier>().enabled = true;
            transform.localScale = new Vector3(0.7f, 0.7f, 1);
            GetComponent<Animator>().enabled = true;
            playerAnimator.SetBool("isCrouching", false);
            GetComponent<Animator>().SetBool("inSubmarine", false);
            playerAnimator.SetBool("isSwimming", true);
            playerAnimator.SetBool("isRunning", false);
            rightPollygonCollider.enabled = false;
            leftPollygonCollider.enabled = false;
            transform.localScale = new Vector3(0.7f, 0.7f, 1);
            GetComponent<DropBombs>().enabled = false;
            GetComponent<BoxCollider2D>().enabled = true;
            transform.GetChild(3).gameObject.SetActive(false);

            swimmingBoxCollider.enabled = true;
            normalBoxCollider.enabled = false;
            crouchBoxCollider.enabled = false;
        }
        else if (currentControls == CurrentControls.submarine)
        {
            rightPollygonCollider.enabled = true;
            leftPollygonCollider.enabled = false;
            GetComponent<BoxCollider2D>().enabled = false;
            GetComponent<Rigidbody2D>().velocity = Vector2.zero;
            GetComponent<JumpModifier>().enabled = false;
            maxMoveSpeed = 2.1f;
            GetComponent<Rigidbody2D>().gravityScale = 0;
            GetComponent<PlayerOxygenBar>().ShowHideOxygenLeftUI(false);
            GetComponent<Animator>().enabled = true;
            submarineImage.SetActive(true);
            for (int i = 0; i < allBodyParts.Length; i++)
                allBodyParts[i].SetActive(false);

            GetComponent<DropBombs>().enabled = true;
            GetComponent<Animator>().SetBool("isRunning", false);
            GetComponent<Animator>().SetBool("isCrouching", false);
            GetComponent<Animator>().SetBool("isSwimming", false);
            GetComponent<Animator>().SetBool("inSubmarine", true);
            transform.GetComponent<ConstantForce2D>().enabled = false;
            transform.GetChild(3).gameObject.SetActive(true);

            swimmingBoxCollider.enabled = false;
            normalBoxCollider.enabled = false;
            crouchBoxCollider.enabled = false;
        }
        else
        {
            GetComponent<JumpModifier>().enabled = false;
            GetComponent<Rigidbody2D>().gravityScale = 0;
            transform.GetComponent<ConstantForce2D>().enabled = false;
            submarineImage.SetActive(false);
        }
    }

    /// <summary>
    /// With coyote time still running, it jumps at once, and otherwise it buffers the press for
    /// landing. On the pong platform, it instead detaches the player, moves the platform to a layer
    /// named "DoesntCollideWithPlayer", and stops it; no jump velocity is applied.
    /// </summary>
    public void NormalJump()
    {
        if (!stuckAtPongPlatform)
        {
            jumpButtonPressed = true;
            if (grounded || lastGroundedTime > 0)
            {
                rb.velocity = new Vector2(rb.velocity.x, jumpForce);
                stoppedJumping = false;
                SoundManager._instance.PlayCharacterActionClip(SoundManager._instance.jumpSound);
                GetComponent<Animator>().SetBool("isRunning", false);
            }
            else
            {
                jumpPressedButNotJumped = true;
            }
        }
        else
        {
            transform.SetParent(realParent);
            SoundManager._instance.PlayCharacterActionClip(SoundManager._instance.jumpSound);
            pongPlatform.layer = LayerMask.NameToLayer("DoesntCollideWithPlayer");
            stuckAtPongPlatform = false;
            pongPlatformManager.SetSpeed(0);
        }
    }

    /// <summary>
    /// True while inside a breathing-zone trigger; UnderWaterJump does nothing while it is set.
    /// </summary>
    bool atWaterSurface;
    /// <summary>
    /// Sets an upward velocity and swaps in the stronger constant force. CancelInvoke before Invoke
    /// restarts the timer on each press: with a 0.5 s modify time, presses at 0 and 0.3 s restore
    /// gravity at 0.8 s, not 0.5 s.
    /// </summary>
    public void UnderWaterJump()
    {
        if (atWaterSurface)
            return;
        rb.velocity = new Vector2(rb.velocity.x, underWaterForceY);
        GetComponent<ConstantForce2D>().force = new Vector2(0, constantForceJump);
        CancelInvoke("ResetGravity");
        Invoke("ResetGravity", constantForceModifyTime);
    }

    /// <summary>
    /// Restores the usual downward pull of 0.4 used while swimming.
    /// </summary>
    public void ResetGravity()
    {
        GetComponent<ConstantForce2D>().force = new Vector2(0, -0.4f);
    }

    /// <summary>
    /// In submarine and wings modes, only the velocity is zeroed; the handlers turn the held flag
    /// into vertical motion.
    /// </summary>
    public void JumpButtonDown()
    {
        jumpButtonPressed = true;
        if (currentControls == CurrentControls.normal)
            NormalJump();
        else
        if (currentControls == CurrentControls.underWater)
            UnderWaterJump();
        else
            rb.velocity = Vector2.zero;
    }

    /// <summary>
    /// Clearing the buffered jump means a jump only fires on landing if the button is still held.
    /// </summary>
    public void JumpButtonUp()
    {
        jumpButtonPressed = false;
        jumpTimeCounter = 0;
        stoppedJumping = true;
        jumpPressedButNotJumped = false;
    }

    public void LeftButtonUp()
    {
        leftButtonPressed = false;

    }

    /// <summary>
    /// On ice, pressing a direction while crouched is ignored, and the flag stays false until it is
    /// pressed again after standing.
    /// </summary>
    public void LeftButtonDown()
    {
        if (onIce && crouchButtonPressed)
            return;
        leftButtonPressed = true;
    }

    public void RightButtonUp()
    {
        rightButtonPressed = false;
    }

    public void RightButtonDown()
    {
        if (onIce && crouchButtonPressed)
            return;

        rightButtonPressed = true;
        timePressedButton = 0;
    }

    public void CrouchButtonUp()
    {
        crouchButtonPressed = false;
    }

    /// <summary>
    /// In normal mode, it sets the crouch flag, or fires a pong ball while on the platform.
    /// Underwater, it applies a vertical impulse and sets dashTimeLeft on UnderwaterJumpModifier
    /// without setting the flag. Other modes just set the flag.
    /// </summary>
    public void CrouchButtonDown()
    {
        if (currentControls == CurrentControls.normal)
        {
            if (!stuckAtPongPlatform)
                crouchButtonPressed = true;
            else
                InstantiatePongBall();
        }
        else
        if (currentControls == CurrentControls.underWater)
        {
            rb.AddForce(new Vector2(0, underWaterCrouchForceY), ForceMode2D.Impulse);
            GetComponent<UnderwaterJumpModifier>().dashTimeLeft = maxDashTime;
        }
        else
            crouchButtonPressed = true;
    }

    /// <summary>
    /// Spawns the ball at the platform's first child, parents it under pongBallParent and starts
    /// it.
    /// </summary>
    void InstantiatePongBall()
    {
        GameObject go = Instantiate(ballPrefab, pongPlatform.transform.GetChild(0).transform.position, Quaternion.identity);
        go.transform.SetParent(pongBallParent);
        go.GetComponent<PongBallScript>().AddForceAndBegin();
    }

    /// <summary>
    /// Marks the player dead, logs the analytics event and hides the gameplay screen. It then makes
    /// the body dynamic with a small impulse, mostly downward, to a random side (Random.Range(0, 2)
    /// gives 0 or 1), and calls GameOveGameManager(0) at once rather than after the 0.1 s GameOver
    /// delay.
    /// </summary>
    public void DieWithoutOxygen()
    {
        GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Static;
        GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        GetComponent<BoxCollider2D>().enabled = false;
        dead = true;

        UnityAnalyticsManager._instance.TrackAnEvent("Game Over", "No oxygen");

        UIManager._instance.SetGameplayScreen(false);

        GetComponent<BoxCollider2D>().enabled = false;
        GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Dynamic;
        GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        if (Random.Range(0, 2) == 0)
            GetComponent<Rigidbody2D>().AddForce(new Vector2(-0.3f, -1.2f), ForceMode2D.Impulse);
        else
            GetComponent<Rigidbody2D>().AddForce(new Vector2(0.3f, -1.2f), ForceMode2D.Impulse);

        GameManager.instance.GameOveGameManager(0);
    }

    /// <summary>
    /// Invoked two seconds after a finish to re-enable the finish trigger that was just used.
    /// </summary>
    public void ResetCanUseFinishTag()
    {
        finishCollider.SetActive(true);
    }

    /// <summary>
    /// The checks are separate ifs rather than else-ifs, so a collider whose tag and name match
    /// several cases runs each of them in order.
    /// </summary>
    public void OnTriggerEnter2D(Collider2D collision)
    {
        // Re-enables the previous finish trigger before remembering and hiding the new one, so at
        // most one finish is disabled at a time.
        if (collision.tag == "FinishTag")
        {
            if (finishCollider != null)
                finishCollider.SetActive(true);
            finishCollider = collision.gameObject;
            finishCollider.SetActive(false);
            GameManager.instance.LoadNextLevel();
            Invoke("ResetCanUseFinishTag", 2f);
        }

        // Breathing zones refill oxygen and block UnderWaterJump until OnTriggerExit2D clears
        // atWaterSurface.
        if (collision.name == "L_6PlaceToBreathe1")
        {
            atWaterSurface = true;
            GetComponent<PlayerOxygenBar>().FillOxygen();
        }
        if (collision.name == "L_7PlaceToBreathe1")
        {
            atWaterSurface = true;
            GetComponent<PlayerOxygenBar>().FillOxygen();
        }

        if (collision.name == "Level9Reached")
            GameManager.instance.SetCurrentLevel(8);

        // The fourth child's scale is written twice and ends at (1, 1, 1), so the submarine starts
        // facing right; oxygen stops draining and bombing begins.
        if (collision.tag == "Submarine")
        {
            SwitchControls(CurrentControls.submarine);
            AnimationTriggerManager.instance.HideLevel8Submarine();
            transform.GetChild(3).gameObject.transform.localScale = new Vector3(-1, 1, 1);
            GetComponent<PlayerOxygenBar>().StopDepletingOxygen();
            GetComponent<DropBombs>().StartDroppingBombs();
            transform.GetChild(3).localScale = new Vector3(1, 1, 1);
        }

        if (collision.tag == "Obstacle" || collision.tag == "SpikeBall" || collision.tag == "BombExplosion")
        {
            // With canDie set, hazards are ignored entirely.
            if (canDie)
                return;

            // In this world and level, a hazard freezes the player and ends the level through
            // GameOverW2EndLevel, with no death throw or spin.
            if (GameManager.instance.currentWorld == GameManager.World.newWorld && GameManager.instance.currentLevel == 23)
            {
                GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Static;
                GetComponent<Rigidbody2D>().velocity = Vector2.zero;
                GetComponent<BoxCollider2D>().enabled = false;
                GameManager.instance.GameOverW2EndLevel();
                dead = true;
                return;
            }
            // Freezing the body as static first keeps it in place for the 0.1 s before GameOver
            // throws it; dead is set so a second hazard in that window is ignored.
            if (!dead)
            {
                SoundManager._instance.StopCharacterWalkClip();
                GetComponent<PlayerOxygenBar>().StopDepletingOxygen();
                pongPlatformManager.SetSpeed(0);
                GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Static;
                GetComponent<Rigidbody2D>().velocity = Vector2.zero;
                GetComponent<BoxCollider2D>().enabled = false;

                UnityAnalyticsManager._instance.TrackAnEvent("Game Over", "Colliding Obstacle");

                UIManager._instance.SetGameplayScreen(false);
                Invoke("GameOver", 0.1f);
                dead = true;
            }
        }

        // Parents the player to the platform. The joystick's collider is disabled so the trigger
        // cannot fire again.
        if (collision.tag == "PongJoystick")
        {
            transform.SetParent(pongPlatform.transform);
            stuckAtPongPlatform = true;
            SoundManager._instance.StopCharacterWalkClip();
            playerAnimator.SetBool("isRunning", false);
            collision.gameObject.GetComponent<PolygonCollider2D>().enabled = false;

            AnimationTriggerManager.instance.MoveBlockFromTopToBlock();
        }

        if (collision.tag == "GameTrigger")
        {
            // Matching uses Contains, so overlapping names fire more than one call; for example, a
            // name containing W2L8 also contains L8 and triggers both 8 and 280.
            if (collision.gameObject.name.Contains("L2"))
                AnimationTriggerManager.instance.TriggerAnimation(2, collision.gameObject.name);
            if (collision.gameObject.name.Contains("L3"))
                AnimationTriggerManager.instance.TriggerAnimation(3, collision.gameObject.name);
            if (collision.gameObject.name.Contains("L4"))
                AnimationTriggerManager.instance.TriggerAnimation(4, collision.gameObject.name);
            if (collision.gameObject.name.Contains("L5"))
                AnimationTriggerManager.instance.TriggerAnimation(5, collision.gameObject.name);
            if (collision.gameObject.name.Contains("L6"))
                AnimationTriggerManager.instance.TriggerAnimation(6, collision.gameObject.name);
            if (collision.gameObject.name.Contains("L7"))
                AnimationTriggerManager.instance.TriggerAnimation(7, collision.gameObject.name);
            if (collision.gameObject.name.Contains("L8"))
                AnimationTriggerManager.instance.TriggerAnimation(8, collision.gameObject.name);
            if (collision.gameObject.name.Contains("L9"))
                AnimationTriggerManager.instance.TriggerAnimation(9, collision.gameObject.name);
            if (collision.gameObject.name.Contains("L10"))
                AnimationTriggerManager.instance.TriggerAnimation(10, collision.gameObject.name);

            if (collision.gameObject.name.Contains("L_6"))
            {
                AnimationTriggerManager.instance.TriggerAnimation(60, collision.gameObject.name);
            }
            if (collision.gameObject.name.Contains("L_7"))
            {
                AnimationTriggerManager.instance.TriggerAnimation(70, collision.gameObject.name);
            }
            if (collision.gameObject.name.Contains("L_8"))
            {
                AnimationTriggerManager.instance.TriggerAnimation(80, collision.gameObject.name);
            }
            if (collision.gameObject.name.Contains("L_9"))
            {
                AnimationTriggerManager.instance.TriggerAnimation(90, collision.gameObject.name);
            }
            if (collision.gameObject.name.Contains("L_10"))
            {
                AnimationTriggerManager.instance.TriggerAnimation(1000, collision.gameObject.name);
            }
            if (collision.gameObject.name.Contains("L_11"))
            {
                AnimationTriggerManager.instance.TriggerAnimation(1100, collision.gameObject.name);
            }
            if (collision.gameObject.name.Contains("L_12"))
            {
                AnimationTriggerManager.instance.TriggerAnimation(1200, collision.gameObject.name);
            }
            if (collision.gameObject.name.Contains("L_14"))
            {
                AnimationTriggerManager.instance.TriggerAnimation(1400, collision.gameObject.name);
            }

            if (collision.gameObject.name.Contains("W2L8"))
            {
                AnimationTriggerManager.instance.TriggerAnimation(280, collision.gameObject.name);
            }
            if (collision.gameObject.name.Contains("W2L9"))
            {
                AnimationTriggerManager.instance.TriggerAnimation(290, collision.gameObject.name);
            }
            if (collision.gameObject.name.Contains("W2L10"))
            {
                AnimationTriggerManager.instance.TriggerAnimation(2000, collision.gameObject.name);
            }

            if (collision.gameObject.name.Contains("W2L12"))
            {
                AnimationTriggerManager.instance.TriggerAnimation(212, collision.gameObject.name);
            }
            if (collision.gameObject.name.Contains("W2L13"))
            {
                AnimationTriggerManager.instance.TriggerAnimation(213, collision.gameObject.name);
            }
            if (collision.gameObject.name.Contains("W2L14"))
            {
                AnimationTriggerManager.instance.TriggerAnimation(214, collision.gameObject.name);
            }
            if (collision.gameObject.name.Contains("W2L15"))
            {
                AnimationTriggerManager.instance.TriggerAnimation(215, collision.gameObject.name);
            }
            if (collision.gameObject.name.Contains("W2L16"))
            {
                AnimationTriggerManager.instance.TriggerAnimation(216, collision.gameObject.name);
            }

            if (collision.gameObject.name.Contains("W2L17"))
            {
                AnimationTriggerManager.instance.TriggerAnimation(217, collision.gameObject.name);
            }
            if (collision.gameObject.name.Contains("W2L18"))
            {
                AnimationTriggerManager.instance.TriggerAnimation(218, collision.gameObject.name);
            }
            if (collision.gameObject.name.Contains("W2L21"))
            {
                AnimationTriggerManager.instance.TriggerAnimation(221, collision.gameObject.name);
            }
            if (collision.gameObject.name.Contains("W2L7"))
            {
                AnimationTriggerManager.instance.TriggerAnimation(270, collision.gameObject.name);
            }
            if (collision.gameObject.name.Contains("W1L5"))
            {
                AnimationTriggerManager.instance.TriggerAnimation(50, collision.gameObject.name);
            }
            if (collision.gameObject.name.Contains("W1LEnd"))
            {
                AnimationTriggerManager.instance.TriggerAnimation(100, collision.gameObject.name);
            }
        }
    }

    /// <summary>
    /// Leaving any of these zones clears atWaterSurface and starts oxygen depletion.
    /// </summary>
    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.name == "L_6PlaceToBreathe1")
        {
            atWaterSurface = false;
            GetComponent<PlayerOxygenBar>().StartDepletingOxygen();
        }
        if (collision.name == "L_7PlaceToBreathe1")
        {
            atWaterSurface = false;
            GetComponent<PlayerOxygenBar>().StartDepletingOxygen();
        }

        if (collision.name == "L_7DecrementOxygen")
        {
            atWaterSurface = false;
            GetComponent<PlayerOxygenBar>().StartDepletingOxygen();
        }
    }

    /// <summary>
    /// A pong ball hit kills the player the same way as an obstacle trigger and also destroys the
    /// ball.
    /// </summary>
    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.tag == "PongBall" && !dead)
        {
            pongPlatformManager.SetSpeed(0);
            GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Static;
            GetComponent<Rigidbody2D>().velocity = Vector2.zero;
            GetComponent<BoxCollider2D>().enabled = false;
            dead = true;

            UnityAnalyticsManager._instance.TrackAnEvent("Game Over", "Colliding Obstacle");

            UIManager._instance.SetGameplayScreen(false);
            Invoke("GameOver", 0.1f);
            Destroy(collision.gameObject);
        }
    }

    /// <summary>
    /// Runs 0.1 s after an obstacle or pong-ball death. It makes the body dynamic, throws it to a
    /// random side and starts the spin. Normal and wings use an impulse of (2, 3) at 2000 degrees
    /// per second, underwater uses (1, 1) at 500, and submarine uses (1, 1) at 700. It then calls
    /// GameOveGameManager(0.25f).
    /// </summary>
    private void GameOver()
    {
        GetComponent<BoxCollider2D>().enabled = false;
        GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Dynamic;
        GetComponent<Rigidbody2D>().velocity = Vector2.zero;

        if (currentControls == CurrentControls.normal || currentControls == CurrentControls.wings)
        {
            if (Random.Range(0, 2) == 0)
                GetComponent<Rigidbody2D>().AddForce(new Vector2(-2f, 3f), ForceMode2D.Impulse);
            else
                GetComponent<Rigidbody2D>().AddForce(new Vector2(2f, 3f), ForceMode2D.Impulse);

            rotate = true;
            deathRotateSpeed = 2000;
        }

        if (currentControls == CurrentControls.underWater)
        {
            if (Random.Range(0, 2) == 0)
                GetComponent<Rigidbody2D>().AddForce(new Vector2(-1f, 1f), ForceMode2D.Impulse);
            else
                GetComponent<Rigidbody2D>().AddForce(new Vector2(1f, 1f), ForceMode2D.Impulse);

            deathRotateSpeed = 500;
            rotate = true;
        }

        if (currentControls == CurrentControls.submarine)
        {
            if (Random.Range(0, 2) == 0)
                GetComponent<Rigidbody2D>().AddForce(new Vector2(-1f, 1f), ForceMode2D.Impulse);
            else
                GetComponent<Rigidbody2D>().AddForce(new Vector2(1f, 1f), ForceMode2D.Impulse);

            deathRotateSpeed = 700;
            rotate = true;
        }

        GameManager.instance.GameOveGameManager(0.25f);
    }

    /// <summary>
    /// Clears input, death, pong and ice state and restores time scale and rotation, but keeps the
    /// current mode. The one exception is the classic world's level 9, which forces submarine mode.
    /// Oxygen is set to 0.45 for classic levels 6 and 7 and filled otherwise, and it only starts
    /// draining in underwater mode.
    /// </summary>
    public void ResetPlayer()
    {
        GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        GetComponent<BoxCollider2D>().enabled = true;
        leftButtonPressed = false;
        rightButtonPressed = false;
        crouchButtonPressed = false;
        jumpButtonPressed = false;
        transform.rotation = Quaternion.identity;
        rotate = false;
        Time.timeScale = 1f;
        dead = false;
        jumpPressedButNotJumped = false;
        transform.SetParent(realParent);
        stuckAtPongPlatform = false;
        // Layer 0 is Unity's Default layer, which undoes the no-collision layer set by NormalJump.
        pongPlatform.layer = 0;
        iceSpeed = 0;
        iceAcceleration = 6;
        iceDeacceleration = 6;
        if (currentControls == CurrentControls.submarine)
        {
            // In submarine mode, the root box collider stays off because the polygon colliders
            // carry collisions.
            transform.GetChild(3).localScale = new Vector3(-1, 1, 1);
            GetComponent<BoxCollider2D>().enabled = false;
        }
        if (GameManager.instance.currentWorld == GameManager.World.classic && GameManager.instance.currentLevel == 9)
        {
            SwitchControls(CurrentControls.submarine);
            transform.GetChild(3).localScale = new Vector3(1, 1, 1);
        }

        if (GameManager.instance.currentWorld == GameManager.World.classic)
        {
            if (GameManager.instance.currentLevel == 6 || GameManager.instance.currentLevel == 7)
                GetComponent<PlayerOxygenBar>().SetOxygen(0.45f);
            else
                GetComponent<PlayerOxygenBar>().FillOxygen();
        }
        else
            GetComponent<PlayerOxygenBar>().FillOxygen();

        if (currentControls == CurrentControls.underWater)
            GetComponent<PlayerOxygenBar>().StartDepletingOxygen();
    }
}

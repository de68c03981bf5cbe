/*
 * Holds one scene-wide component that stages the scripted traps of every level. Each level's scene
 * objects are grouped in an inspector-serialized struct. Trigger colliders elsewhere call
 * TriggerAnimation with a numeric level code and a type string; a per-level handler then matches
 * substrings of that string, plays Animation or Animator clips, moves objects and changes player
 * state, and usually deactivates the trigger GameObject that fired. ResetAll is the inverse: for a
 * world and level index it stops clips, puts objects back at fixed local positions and re-enables
 * the triggers. Awake must run first, to publish the static instance and cache a start position,
 * and SetPlayer must be called before any handler or reset that reads the player. Some effects are
 * deferred with Invoke by method name or with a coroutine, and two boolean flags let Update drag
 * spikes after the player every frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AnimationTriggerManager : MonoBehaviour
{
    /// <summary>
    /// Written only in Awake, so it reads null until this component has woken. If two instances
    /// exist in a scene, the one whose Awake runs last replaces the other.
    /// </summary>
    public static AnimationTriggerManager instance;

    #region Level2Trigger
    [System.Serializable]
    public struct Level2Objects
    {
        public Animator floatingBricksAnim;
        public int currentTriggersActivated;
        public BoxCollider2D ceilingBoxCollider;
        /// <summary>
        /// Update copies the player's x onto this transform while makeSpikeFollowPlayer is set.
        /// Only x changes; y and z stay where the scene placed them.
        /// </summary>
        public Transform spikeThatFollowsPlayer;
        public Animation spikeBrick3Anim;
        public Animation bricksStartFallingAnim;
        public Animation ceilingFallAnim;
        public Animation spikeFromGroundAnim;
        public GameObject spikeBrick3Trigger;
        public GameObject bricksStartFallingTrigger;
        public GameObject ceilingFallTrigger;
        public GameObject spikeFromGroundTrigger;
        public GameObject makeSpikeFollowPlayerTrigger;
        public GameObject brick1;
        public GameObject brick2;
        public GameObject brick3;
        /// <summary>
        /// Needs at least two children. W1L2ChangeBaseTileToSlant shows child 0 and hides child 1,
        /// and ResetAll does the opposite, so the two children take turns being visible.
        /// </summary>
        public Transform slantTileParent;
    }
    /// <summary>
    /// The struct is a value type stored in this field, so writes such as
    /// level4Objects.currentTriggersActivated++ change the stored copy in place. Copying a struct
    /// into a local first and writing to that local would leave the real field unchanged.
    /// </summary>
    public Level2Objects level2Objects;
    #endregion

    #region Level3Trigger
    [System.Serializable]
    public struct Level3Objects
    {
        public Animator floatingPlatformsAnim;
        public GameObject rotatingBrick;
        /// <summary>
        /// Stepped 0 to 1 by StartRotatingBrick and 1 to 2 by ShowBigSpikeWall; ResetAll sets it
        /// back to 0.
        /// </summary>
        public int currentTriggersActivated;
        public GameObject activateSpikeLeftTrigger;
        public GameObject moveSpikeFromLeftTrigger;
        public MoveObjectTowardsPosition spikeLeft;
    }
    public Level3Objects level3Objects;
    #endregion

    #region Level4Trigger
    [System.Serializable]
    public struct Level4Objects
    {
        public Animator movingGroundAnim;
        public Animator ballAnim;
        public Animator fallingWallAnim;
        /// <summary>
        /// Sequencing counter for level 4: StartMovingGround needs 0, BallShowsUp needs 1 and
        /// BallMoveTowardsRight needs 2, each adding one. A trigger that arrives out of order is
        /// ignored, so it cannot skip a stage.
        /// </summary>
        public int currentTriggersActivated;
        public GameObject startMovingGroundTrigger;
        public GameObject startShowingUpBallTrigger;
        public GameObject StartMovingBallTowardsRightTrigger;
        public GameObject spikeWallShowsUpTrigger;
    }
    public Level4Objects level4Objects;
    #endregion


    #region W1Level5Trigger
    [System.Serializable]
    public struct W1Level5Objects
    {
        public Animation brickThatBlocksEntranceAnim;
        public LaserCollissionHandler redLaser;
        /// <summary>
        /// Filled by AddBrickToList as bricks are broken. ResetAll re-enables the collider and
        /// renderer of each entry and then clears the list, so each reset only revives bricks hit
        /// since the previous reset.
        /// </summary>
        public List<GameObject> allBricksDestroyed;
        public GameObject pongPlatform;
        /// <summary>
        /// Its children are destroyed on reset, so spawned balls must be parented here for the
        /// reset to remove them.
        /// </summary>
        public GameObject pongBallsParent;
        public GameObject pongJoyStick;
    }
    public W1Level5Objects w1Level5Objects;
    #endregion


    #region Level5Trigger
    [System.Serializable]
    public struct Level5Objects
    {
        public Animator mainMenuButtonAnim;
        public Animator rateButtonAnim;
        public Animator cautionButtonAnim;
        public GameObject mainMenuTrigger;
        public GameObject rateTrigger;
        public GameObject cautionTrigger;
    }
    public Level5Objects level5Objects;
    #endregion

    #region Level6Trigger
    [System.Serializable]
    public struct Level6Objects
    {
        public Animation spikeAnimTopLeft1;
        public Animation spikeAnimTopLeft2;
        public Animation spikeAnimBottomLeft1;
        public Animation spikeAnimBottomLeft2;
        public Animation spikeAnimBottom1;
        public Animation spikeAnimBottom2;
        public Animation spikeAnimBottom3;
        public Animation spikeAnimBottom4;
        public Animation spikeAnimTopRight1;
        public Animation spikeAnimBottomRight1;
        public Animation spikeAnimAfterTop;
        public GameObject spikeTriggerTopLeft1;
        public GameObject spikeTriggerTopLeft2;
        public GameObject spikeTriggerBottomLeft1;
        public GameObject spikeTriggerBottomLeft2;
        public GameObject spikeTriggerBottom1;
        public GameObject spikeTriggerBottom2;
        public GameObject spikeTriggerBottom3;
        public GameObject spikeTriggerBottom4;
        public GameObject spikeTriggerTopRight1;
        public GameObject spikeTriggerBottomRight1;
        public GameObject spikeTriggerAfterTop;
    }
    public Level6Objects level6Objects;
    #endregion


    #region W1Level6Trigger
    [System.Serializable]
    public struct Level6NewObjects
    {
        public Animation firstSpikeVerticalFollowSpike;
        public Animation secondSpikeVerticalFollow;
        public Animation thirdSpikeVerticalFollow;
        public Animation fourthSpikeVerticalFollow;
        public Animation fifthSpikeVerticalFollow;
        public Animation SixthSpikeVerticalFollow;
        public GameObject firstSpikeVerticalFollowTrigger;
        public GameObject secondSpikeVerticalFollowTrigger;
        public GameObject thirdSpikeVerticalFollowTrigger;
        public GameObject fourthSpikeVerticalFollowTrigger;
        public GameObject fifthSpikeVerticalFollowTrigger;
        public GameObject SixthSpikeVerticalFollowTrigger;
        public Animation blockBelowPathAnim;
        public GameObject blockBelowPathTrigger;
        public GameObject waterVerticalFollow;
        public GameObject waterVerticalFollowTrigger;
        public GameObject hiddenPathParent;
        public GameObject showHiddenPathTrigger;
    }
    public Level6NewObjects level6NewObjects;
    #endregion

    #region W1Level7Trigger
    [System.Serializable]
    public struct Level7NewObjects
    {
        public Animation sideWallFallAnim;
        public Animation spikeTopLast;
        public GameObject sideWallFallTrigger;
        public GameObject spikeTopLastTrigger;
        public GameObject cannon;
        public GameObject startShootingCannonTrigger;
    }
    public Level7NewObjects level7NewObjects;
    #endregion

    #region Level8Trigger
    [System.Serializable]
    public struct Level8Objects
    {
        public Animation brickSpikeFall;
        public Animation spikeFromGround;
        public GameObject brickSpikeFallTrigger;
        public GameObject spikeFromGroundTrigger;
        public GameObject makeSpikeFollowPlayerTrigger;
        public GameObject spikeThatFollowsPlayer;
        /// <summary>
        /// Overwritten in Awake with the world position of brickSpikeFall, so any value typed into
        /// the inspector is replaced. ResetAll writes it back as a world position.
        /// </summary>
        public Vector3 brickSpikeFallStartPos;
        /// <summary>
        /// SetPlayer hands this component the player's PlayerManager, and ResetAll calls
        /// ResetRotation on it.
        /// </summary>
        public RotateWhenNotGrounded platformThatRotates;
    }
    public Level8Objects level8Objects;
    #endregion

    #region Level9Trigger
    [System.Serializable]
    public struct Level9Objects
    {
        public Animation extraLongSpike;
        public Animation spikeFromGround;
        public Animation spikeLeftToRight;
        public GameObject spikeFromGroundTrigger;
        public GameObject spikeLeftToRightTrigger;
    }
    public Level9Objects level9Objects;
    #endregion

    #region Level10Trigger
    [System.Serializable]
    public struct Level10Objects
    {
        public GameObject rotatingBrick;
        public GameObject stillBrick;
        public Animation groundSpike1;
        public Animation groundSpike2;
        public Animation groundSpike3;
        public Animation groundSpike4;
        public Animation groundSpike5;
        public Animation groundSpike6;
        public Animation groundSpike7;
        public GameObject groundSpikesTrigger;
        public Animation topSpike;
        public GameObject topSpikeTrigger;
    }
    public Level10Objects level10Objects;
    #endregion

    #region W1Level8Trigger
    [System.Serializable]
    public struct W1Level8Objects
    {
        public Animation spikeBallMoveAnim;
        public GameObject spikeBallMoveTrigger;
        public GameObject spikeBallsParent;
        public GameObject submarineEmpty;
        public GameObject showNextLevelTrigger;
    }
    public W1Level8Objects w1Level8Objects;
    #endregion

    #region W1Level9Trigger
    [System.Serializable]
    public struct W1Level9Objects
    {
        public ScrollCameraAndCollider scrollCameraObject;
        public GameObject startScrollingCameraTrigger;
        public Transform startPos;
        public GameObject startDroppingBombsTrigger;
    }
    public W1Level9Objects w1Level9Objects;
    #endregion

    #region W1Level10Trigger
    [System.Serializable]
    public struct W1Level10Objects
    {
        public Animation spikeDown;
        public Animation spikeWallFall;
        public GameObject spikeDownTrigger;
        public GameObject spikeWallFallTrigger;
        public GameObject getOutOfSubmarineTrigger;
        public GameObject startDroppingBombsTrigger;
        public GameObject subMarineEmpty;
        public Transform posToSet;
        public GameObject bricksThatBreakParent;
        public GameObject bricksThatBreakParent1;
    }
    public W1Level10Objects w1Level10Objects;
    #endregion

    #region W1Level11Trigger
    [System.Serializable]
    public struct W1Level11Objects
    {
        public Transform boxToScaleDown;
        /// <summary>
        /// Reset to alpha 1 by ResetAll and set to alpha 0.1 by the AlphaToHalf trigger.
        /// </summary>
        public SpriteRenderer[] bricksToHalfAlpha;
        public GameObject onIceTrigger;
        /// <summary>
        /// Each entry gets Activate() on reset, so every star brick comes back regardless of its
        /// state before.
        /// </summary>
        public MoveStarParticle[] allBricksWithStars;
    }
    public W1Level11Objects w1Level11Objects;
    #endregion


    #region W1Level12
    [System.Serializable]
    public struct W1Level12Objects
    {
        public Animation brickGroupMoveAnim;
        public GameObject brickGroupMoveTrigger;
        public GameObject setOnIceTrigger;
        public GameObject setNotOnIceTrigger;
    }
    public W1Level12Objects w1Level12Objects;
    #endregion

    #region W1Level13
    [System.Serializable]
    public struct W1Level13Objects
    {
        public W1L13PlatMove w1L13PlatMove;
    }
    public W1Level13Objects w1Level13Objects;
    #endregion


    #region W1Level14
    [System.Serializable]
    public struct W1Level14Objects
    {
        public Animation w1L14SpikesAnim;
        public GameObject spikesStartMoveTrigger;
    }
    public W1Level14Objects w1Level14Objects;
    #endregion

    #region W1Level15
    [System.Serializable]
    public struct W1Level15Objects
    {
        public W1L15WhiteTriggerManager whiteTriggerManager;
    }
    public W1Level15Objects w1Level15Objects;
    #endregion


    #region W1LevelEnd
    [System.Serializable]
    public struct W1LevelEndObjects
    {
        public Animation spikeRateAnim;
        public Animation spikeMainMenuAnim;
        public Transform teleportPosRate;
        public Transform teleportPosMainMeu;
        public GameObject rateOpenTrigger;
        public GameObject mainMenuOpenTrigger;
    }
    public W1LevelEndObjects w1LevelEndObjects;
    #endregion

    #region W2Level10
    [System.Serializable]
    public struct W2Level10Objects
    {
        public Animation brickBounceAnim;
        public GameObject brickBounceTrigger;
    }
    public W2Level10Objects w2Level10Objects;
    #endregion

    #region W2Level12
    [System.Serializable]
    public struct W2Level12Objects
    {
        public Animation bricksFallAnim;

        /// <summary>
        /// The five cracked bricks swap between normalTileset15 on reset and tileSet15WithCracks
        /// when their crack trigger fires.
        /// </summary>
        public SpriteRenderer brick1;
        public SpriteRenderer brick2;
        public SpriteRenderer brick3;
        public SpriteRenderer brick4;
        public SpriteRenderer brick5;

        public Sprite normalTileset15;
        public Sprite tileSet15WithCracks;

        public GameObject brick1CracksTrigger;
        public GameObject brick2CracksTrigger;
        public GameObject brick3CracksTrigger;
        public GameObject brick4CracksTrigger;
        public GameObject brick5CracksTrigger;

        public GameObject bricksFallTrigger;

        public Animation spike1Anim;
        public Animation spike2Anim;
        public Animation spike3Anim;

        public GameObject spike1Trigger;
        public GameObject spike2Trigger;
        public GameObject spike3Trigger;
    }
    public W2Level12Objects w2Level12Objects;
    #endregion


    #region W2Level13
    [System.Serializable]
    public struct W2Level13Objects
    {
        public W1L13FireBallAddForce FireBallAddForceScript;
        public GameObject brickFallOnFireTrigger;
        public Animation brickFallToFireBallAnim;
    }
    public W2Level13Objects w2Level13Objects;
    #endregion


    #region W2Level14
    [System.Serializable]
    public struct W2Level14Objects
    {
        /// <summary>
        /// Its pipe flags (on and broken, for pipes 1 to 3) are written directly from this class;
        /// see W2L14BreakPipe for how names map onto pipe numbers.
        /// </summary>
        public _TestPipeWater testPipeWater;
        public GameObject movingStarPrefab;
        public GameObject instantiateMovingStarTrigger;
        public GameObject activateMovingStarTrigger;

        public GameObject pipeNormal1;
        public GameObject pipeNormal2;
        public GameObject pipeNormal3;
    }
    public W2Level14Objects w2Level14Objects;
    #endregion

    #region W2Level15
    [System.Serializable]
    public struct W2Level15Objects
    {
        public W2L15PlatMoveHandler w2L15PlatMoveHandler;
        public GameObject spikeFromRightTrigger;
        public Animation spikeFromRightAnim;
    }
    public W2Level15Objects w2Level15Objects;
    #endregion

    #region W2Level16
    [System.Serializable]
    public struct W2Level16Objects
    {
        public W2L15PlatMoveHandler w2L16PlatMoveHandler;
    }
    public W2Level16Objects w2Level16Objects;
    #endregion

    #region W2Level17
    [System.Serializable]
    public struct W2Level17Objects
    {
        public GameObject brickFallStartTrigger;
        /// <summary>
        /// Played in order: index 0 directly by the BrickFallStart trigger and indices 1 to 14 by
        /// the coroutine. ResetAll also writes element 14, so the array needs at least 15 entries.
        /// </summary>
        public Animation[] brickFallAnims;

        public Animation spikeAbove1Anim;
        public Animation spikeAbove2Anim;
        public Animation spikeAbove3Anim;
        public Animation spikeAbove4Anim;

        public GameObject spikeAbove1Trigger;
        public GameObject spikeAbove2Trigger;
        public GameObject spikeAbove3Trigger;
        public GameObject spikeAbove4Trigger;
    }
    public W2Level17Objects w2Level17Objects;
    #endregion

    #region W2Level18
    [System.Serializable]
    public struct W2Level18Objects
    {
        public GameObject laser;
        public Animation spikeRightAnim;
        public GameObject spikeRightTrigger;
    }
    public W2Level18Objects w2Level18Objects;
    #endregion

    #region W2Level19
    [System.Serializable]
    public struct W2Level19Objects
    {
        public GameObject ballGenerator;
    }
    public W2Level19Objects w2Level19Objects;
    #endregion

    #region W2Level20
    [System.Serializable]
    public struct W2Level20Objects
    {
        public GameObject ballGenerator;
        public GameObject block1;
        public GameObject block2;
        public GameObject block3;
    }
    public W2Level20Objects w2Level20Objects;
    #endregion

    #region W2Level21
    [System.Serializable]
    public struct W2Level21Objects
    {
        public GameObject wings;
        /// <summary>
        /// Treated as a world position: ResetAll assigns it to transform.position, not
        /// localPosition. This class only reads it.
        /// </summary>
        public Vector3 wingsStartPos;
        /// <summary>
        /// The wings are reparented to the player when collected, and ResetAll moves them back
        /// under this transform.
        /// </summary>
        public Transform wingsDefaultParent;
    }
    public W2Level21Objects w2Level21Objects;
    #endregion

    #region W2Level7Trigger
    [System.Serializable]
    public struct W2Level7Objects
    {
        public Animation centerPipePlatformLeftAnim;
        public Animation centerPipePlatformRightAnim;
        public GameObject centerPipePlatformMoveTrigger;

        public Animation spikeFromLeft;
        public GameObject spikeFromLeftTrigger;

        /// <summary>
        /// These three triggers form a chain: OnThePlatform turns on CheckForJump, which turns on
        /// CheckForGround, which plays spikeFromBottom. Only the first is active after a reset.
        /// </summary>
        public GameObject onThePlatformTrigger;
        public GameObject checkForJumpTrigger;
        public GameObject checkForGroundTrigger;

        public Animation spikeFromBottom;
    }
    public W2Level7Objects w2Level7Objects;
    #endregion

    #region W2Level8Trigger
    [System.Serializable]
    public struct W2Level8Objects
    {
        public Animation wallFallAnim;
        public Animation ballWithSpikeAnim;
        public Animation brickWithButtonAnim;
        /// <summary>
        /// Enabled only while the brick-with-button clip has been started by
        /// W2L8PlayBrickWithButton; ResetAll disables it again.
        /// </summary>
        public BoxCollider2D brickWithButtonTriggerBoxCollider;
        public Animation spikeFromRightSide;
        public GameObject spikeFromRightSideTrigger;
        public Animation bricksToLeftAnim;
        /// <summary>
        /// SetPlayer makes its UIAnchor follow the player transform.
        /// </summary>
        public GameObject UIArrow;

    }
    public W2Level8Objects w2Level8Objects;
    #endregion

    #region W2Level9
    [System.Serializable]
    public struct W2Level9Objects
    {
        public Animation spikeLeftAnim;
        public Animation spikeTopAnim;

        public GameObject spikeLeftTrigger;
        public GameObject spikeTopTrigger;
    }
    public W2Level9Objects w2Level9Objects;
    #endregion

    /// <summary>
    /// Set through SetPlayer. Many handlers and reset cases call GetComponent on it, so it must be
    /// assigned before they run.
    /// </summary>
    public Transform player;

    /// <summary>
    /// Level 2 follow flag. Set by the MakeSpikeFollowPlayer trigger, cleared by ResetAll, and read
    /// every frame in Update.
    /// </summary>
    private bool makeSpikeFollowPlayer;
    /// <summary>
    /// Level 8 follow flag, handled the same way but read by a separate branch of Update.
    /// </summary>
    private bool level8MakeSpikeFollowPlayer;
    /// <summary>
    /// Handle of the running falling-bricks coroutine, kept so ResetAll can stop it. Stays null
    /// until the first BrickFallStart trigger.
    /// </summary>
    private Coroutine w2L17BricksFall;
    /// <summary>
    /// Delay in seconds between successive brick falls in W2L17StartFallingOtherBricks; it is reset
    /// to 0.15 each time the sequence starts.
    /// </summary>
    private float timeToWait = 0.15f;

    /// <summary>
    /// Runs before any Start, so other components can use instance from their Start. It also
    /// records the level 8 falling brick's world position before that brick moves; ResetAll uses it
    /// to put the brick back.
    /// </summary>
    void Awake()
    {
        instance = this;
        level8Objects.brickSpikeFallStartPos = level8Objects.brickSpikeFall.transform.position;
    }

    /// <summary>
    /// Hands the player to the components that chase or track it: the cannon, the spike ball (both
    /// its Transform and PlayerManager), the rotating platform and the UI arrow. Must be called
    /// again if the player object is replaced, or those components keep the old reference.
    /// </summary>
    public void SetPlayer(Transform _player)
    {
        player = _player;
        level7NewObjects.cannon.GetComponent<CannonScript>().player = player;
        w1Level8Objects.spikeBallMoveAnim.GetComponent<SpikeBallMoveTowardsPlayer>().player = player;
        w1Level8Objects.spikeBallMoveAnim.GetComponent<SpikeBallMoveTowardsPlayer>().playerManager = player.GetComponent<PlayerManager>();
        level8Objects.platformThatRotates.player = player.GetComponent<PlayerManager>();
        w2Level8Objects.UIArrow.GetComponent<UIAnchor>().objectToFollow = player;
    }

    /// <summary>
    /// Restores one level to its start state. The index does not always match the number in the
    /// struct names: in the classic world, case 1 resets level2Objects and case 15 resets the
    /// end-of-world objects. The new world mixes them too, for example case 5 resets level9Objects.
    /// A world or index with no case does nothing. The usual pattern per object is Stop the clip,
    /// put the transform back at a fixed pose, and reactivate the trigger so the trap can fire
    /// again.
    /// </summary>
    public void ResetAll(int _currentLevel, GameManager.World _world)
    {
        if (_world == GameManager.World.classic)
        {
            #region originalworld
            // Classic-world levels 1 to 15.
            switch (_currentLevel)
            {
                case 1:
                    // Also cancels the pending slant-tile swap at the end of this case, because a
                    // death within one second of the ground spike firing would otherwise change
                    // the tiles after the reset.
                    level2Objects.currentTriggersActivated = 0;
                    level2Objects.ceilingBoxCollider.enabled = false;
                    makeSpikeFollowPlayer = false;
                    level2Objects.ceilingFallAnim.Stop();
                    level2Objects.ceilingFallAnim.transform.localPosition = Vector3.zero;
                    level2Objects.spikeBrick3Anim.Stop();
                    // Only the first child moves during the spike clip, so that is the transform
                    // put back at zero.
                    level2Objects.spikeBrick3Anim.transform.GetChild(0).transform.localPosition = Vector3.zero;
                    level2Objects.spikeBrick3Trigger.SetActive(true);
                    level2Objects.bricksStartFallingAnim.Stop();
                    // Stays off until TakeOutTheSpikes turns it on, so the bricks can only fall
                    // after the spikes have come out.
                    level2Objects.bricksStartFallingTrigger.SetActive(false);
                    // The three bricks sit on a diagonal 0.891 apart in x and about 0.6 apart in
                    // y, from (-0.356, -0.454) up to (1.426, 0.747).
                    level2Objects.brick1.transform.localPosition = new Vector3(-0.356f, -0.454f, 0f);
                    level2Objects.brick2.transform.localPosition = new Vector3(0.535f, 0.147f, 0f);
                    level2Objects.brick3.transform.localPosition = new Vector3(1.426f, 0.747f, 0f);
                    level2Objects.brick3.transform.localRotation = Quaternion.identity;
                    level2Objects.spikeThatFollowsPlayer.transform.localPosition = new Vector3(2.424f, 0.436f, 0f);
                    // The follower's grandchild is what the ground-spike clip moves, so its local
                    // position is cleared separately from the follower's own x.
                    level2Objects.spikeThatFollowsPlayer.transform.GetChild(0).transform.GetChild(0).transform.localPosition = Vector3.zero;
                    level2Objects.spikeFromGroundTrigger.SetActive(true);
                    level2Objects.makeSpikeFollowPlayerTrigger.SetActive(true);
                    // Child 0 hidden and child 1 shown is the start state that
                    // W1L2ChangeBaseTileToSlant reverses.
                    level2Objects.slantTileParent.GetChild(0).gameObject.SetActive(false);
                    level2Objects.slantTileParent.GetChild(1).gameObject.SetActive(true);
                    CancelInvoke("W1L2ChangeBaseTileToSlant");
                    break;
                case 2:
                    level3Objects.currentTriggersActivated = 0;
                    // The rotating brick restores itself through Target.ResetPosition, and the
                    // Animator goes back to its Default state before its transform is set.
                    level3Objects.rotatingBrick.GetComponent<Target>().ResetPosition();
                    // Playing the state first and then writing the transform sets the pose for the
                    // Default state; the Animator may still overwrite animated properties on later
                    // frames.
                    level3Objects.floatingPlatformsAnim.Play("Default");
                    level3Objects.floatingPlatformsAnim.transform.localPosition = new Vector3(3.47f, 1.21f, 0f);
                    level3Objects.floatingPlatformsAnim.transform.localRotation = Quaternion.identity;
                    level3Objects.moveSpikeFromLeftTrigger.SetActive(false);
                    level3Objects.activateSpikeLeftTrigger.SetActive(true);
                    level3Objects.spikeLeft.ResetAll();
                    break;
                case 3:
                    // Level 4: the counter goes back to 0 so the ground, ball and wall stages run
                    // in order again.
                    level4Objects.currentTriggersActivated = 0;
                    level4Objects.startMovingGroundTrigger.SetActive(true);
                    level4Objects.startShowingUpBallTrigger.SetActive(true);
                    level4Objects.spikeWallShowsUpTrigger.SetActive(true);

                    // Of the two writes to StartMovingBallTowardsRightTrigger, the later one wins
                    // and leaves it inactive. It only comes back when
                    // TurnOnTriggerWhenBallReachedLeftEnd is called.
                    level4Objects.StartMovingBallTowardsRightTrigger.SetActive(true);
                    level4Objects.spikeWallShowsUpTrigger.SetActive(true);
                    level4Objects.StartMovingBallTowardsRightTrigger.SetActive(false);
                    level4Objects.movingGroundAnim.Play("default");
                    level4Objects.movingGroundAnim.transform.localPosition = Vector3.zero;
                    level4Objects.ballAnim.Play("default");
                    level4Objects.ballAnim.transform.localPosition = new Vector3(5.29f, 0.903f, 0f);
                    level4Objects.fallingWallAnim.Play("Default");
                    level4Objects.fallingWallAnim.transform.localPosition = new Vector3(4.12f, 1.21f, 0f);

                    // Six wall segments are stacked in local y from about -0.770 to 0.748, about
                    // 0.3 apart. Each is turned -90 degrees around z and stays at x 0.
                    level4Objects.fallingWallAnim.transform.GetChild(0).transform.localPosition = new Vector3(0f, -0.7702004f, 0);
                    level4Objects.fallingWallAnim.transform.GetChild(0).transform.localRotation = Quaternion.Euler(0, 0, -90);

                    level4Objects.fallingWallAnim.transform.GetChild(1).transform.localPosition = new Vector3(0f, -0.4702005f, 0);
                    level4Objects.fallingWallAnim.transform.GetChild(1).transform.localRotation = Quaternion.Euler(0, 0, -90);

                    level4Objects.fallingWallAnim.transform.GetChild(2).transform.localPosition = new Vector3(0f, -0.1702002f, 0);
                    level4Objects.fallingWallAnim.transform.GetChild(2).transform.localRotation = Quaternion.Euler(0, 0, -90);

                    level4Objects.fallingWallAnim.transform.GetChild(3).transform.localPosition = new Vector3(0f, 0.1298f, 0);
                    level4Objects.fallingWallAnim.transform.GetChild(3).transform.localRotation = Quaternion.Euler(0, 0, -90);

                    level4Objects.fallingWallAnim.transform.GetChild(4).transform.localPosition = new Vector3(0f, 0.4298003f, 0);
                    level4Objects.fallingWallAnim.transform.GetChild(4).transform.localRotation = Quaternion.Euler(0, 0, -90);

                    level4Objects.fallingWallAnim.transform.GetChild(5).transform.localPosition = new Vector3(0f, 0.748f, 0);
                    level4Objects.fallingWallAnim.transform.GetChild(5).transform.localRotation = Quaternion.Euler(0, 0, -90);
                    break;
                case 4:
                    // Classic world, level index 4: the blocking brick, the laser spikes, the
                    // broken bricks and the pong pieces.
                    w1Level5Objects.brickThatBlocksEntranceAnim.Stop();

                    w1Level5Objects.brickThatBlocksEntranceAnim.transform.localPosition = new Vector3(-0.4999995f, 2.075f, 0f);

                    w1Level5Objects.redLaser.ResetSpikes();

                    // Revives each recorded brick by turning its BoxCollider2D and SpriteRenderer
                    // back on. The broken bricks are hidden, not destroyed.
                    for (int i = 0; i < w1Level5Objects.allBricksDestroyed.Count; i++)
                    {
                        w1Level5Objects.allBricksDestroyed[i].GetComponent<BoxCollider2D>().enabled = true;
                        w1Level5Objects.allBricksDestroyed[i].GetComponent<SpriteRenderer>().enabled = true;
                    }

                    // Emptied after the loop so the next playthrough starts with no recorded
                    // bricks; AddBrickToList repopulates it.
                    w1Level5Objects.allBricksDestroyed.Clear();

                    w1Level5Objects.pongPlatform.transform.localPosition = new Vector3(-2.222f, 1.271f, 0f);

                    // Destroy takes effect at the end of the frame, so childCount and the child
                    // indices stay stable while this loop walks them. Every ball child is removed.
                    for (int i = 0; i < w1Level5Objects.pongBallsParent.transform.childCount; i++)
                    {
                        Destroy(w1Level5Objects.pongBallsParent.transform.GetChild(i).gameObject);
                    }

                    // Turns the joystick's PolygonCollider2D back on for the next attempt.
                    w1Level5Objects.pongJoyStick.transform.GetComponent<PolygonCollider2D>().enabled = true;
                    break;
                case 5:
                    // Each of the six vertical spikes goes back to scale 1, which shows the clips
                    // animate scale rather than position, and its trigger is reactivated.
                    level6NewObjects.firstSpikeVerticalFollowSpike.Stop();
                    level6NewObjects.firstSpikeVerticalFollowSpike.transform.localScale = new Vector3(1f, 1f, 1f);
                    level6NewObjects.firstSpikeVerticalFollowTrigger.SetActive(true);

                    level6NewObjects.secondSpikeVerticalFollow.Stop();
                    level6NewObjects.secondSpikeVerticalFollow.transform.localScale = new Vector3(1f, 1f, 1f);
                    level6NewObjects.secondSpikeVerticalFollowTrigger.SetActive(true);

                    level6NewObjects.thirdSpikeVerticalFollow.Stop();
                    level6NewObjects.thirdSpikeVerticalFollow.transform.localScale = new Vector3(1f, 1f, 1f);
                    level6NewObjects.thirdSpikeVerticalFollowTrigger.SetActive(true);

                    level6NewObjects.fourthSpikeVerticalFollow.Stop();
                    level6NewObjects.fourthSpikeVerticalFollow.transform.localScale = new Vector3(1f, 1f, 1f);
                    level6NewObjects.fourthSpikeVerticalFollowTrigger.SetActive(true);

                    level6NewObjects.fifthSpikeVerticalFollow.Stop();
                    level6NewObjects.fifthSpikeVerticalFollow.transform.localScale = new Vector3(1f, 1f, 1f);
                    level6NewObjects.fifthSpikeVerticalFollowTrigger.SetActive(true);

                    level6NewObjects.SixthSpikeVerticalFollow.Stop();
                    level6NewObjects.SixthSpikeVerticalFollow.transform.localScale = new Vector3(1f, 1f, 1f);
                    level6NewObjects.SixthSpikeVerticalFollowTrigger.SetActive(true);

                    level6NewObjects.blockBelowPathAnim.Stop();
                    level6NewObjects.blockBelowPathAnim.transform.localPosition = Vector3.zero;
                    level6NewObjects.blockBelowPathTrigger.SetActive(true);

                    // The water restores itself through ResetWater; its trigger comes back so
                    // StartFollowingPlayer can be called again.
                    level6NewObjects.waterVerticalFollow.GetComponent<WaterVerticalFollow>().ResetWater();
                    level6NewObjects.waterVerticalFollowTrigger.SetActive(true);

                    // Reactivated here because the ShowHiddenPath trigger deactivates it.
                    level6NewObjects.hiddenPathParent.SetActive(true);
                    level6NewObjects.showHiddenPathTrigger.SetActive(true);
                    break;
                case 6:
                    // The side wall's rotation is cleared in world space, and its BoxCollider2D is
                    // turned off, matching the state before SideWallFall enabled it.
                    level7NewObjects.sideWallFallAnim.Stop();
                    level7NewObjects.sideWallFallAnim.transform.rotation = Quaternion.identity;
                    level7NewObjects.sideWallFallTrigger.SetActive(true);

                    level7NewObjects.spikeTopLast.Stop();
                    level7NewObjects.spikeTopLast.transform.GetChild(0).transform.localPosition = Vector3.zero;
                    level7NewObjects.spikeTopLastTrigger.SetActive(true);

                    // Stopping the cannon here means the StartShootingCannon trigger is needed
                    // again before it fires.
                    level7NewObjects.cannon.GetComponent<CannonScript>().StopShootingCannon();
                    level7NewObjects.startShootingCannonTrigger.SetActive(true);
                    level7NewObjects.sideWallFallAnim.GetComponent<BoxCollider2D>().enabled = false;
                    break;
                case 7:
                    // The spike ball is placed at a world position, its chasing is stopped and its
                    // rotation cleared before its trigger returns.
                    w1Level8Objects.spikeBallMoveAnim.Stop();
                    w1Level8Objects.spikeBallMoveAnim.transform.position = new Vector3(-1.122f, -0.528f, 0f);
                    w1Level8Objects.spikeBallMoveAnim.GetComponent<SpikeBallMoveTowardsPlayer>().StopFollowing();
                    w1Level8Objects.spikeBallMoveAnim.transform.rotation = Quaternion.identity;
                    w1Level8Objects.spikeBallMoveTrigger.SetActive(true);
                    // Reactivates every spike ball child, including any deactivated during the
                    // run.
                    for (int i = 0; i < w1Level8Objects.spikeBallsParent.transform.childCount; i++)
                    {
                        w1Level8Objects.spikeBallsParent.transform.GetChild(i).gameObject.SetActive(true);
                    }
                    w1Level8Objects.submarineEmpty.SetActive(true);
                    w1Level8Objects.showNextLevelTrigger.SetActive(true);

                    
                    // Both stops and clears bombs, so bombs from the previous attempt neither keep
                    // falling nor remain in the scene.
                    player.GetComponent<DropBombs>().StopDroppingBombs();
                    player.GetComponent<DropBombs>().DestroyBombsAndExplosions();
                    break;
                case 8:
                    // The scroll camera object resets itself; the start point is moved to a fixed
                    // world position (-1.45, 1.53).
                    w1Level9Objects.scrollCameraObject.ResetAll();
                    w1Level9Objects.startPos.position = new Vector3(-1.45f, 1.53f, 0f);
                    w1Level9Objects.startDroppingBombsTrigger.SetActive(true);
                    player.GetComponent<DropBombs>().DestroyBombsAndExplosions();
                    break;

                case 9:
                    // Level index 9: clears bombs first, then restores the spikes, the submarine
                    // and the breakable bricks.
                    player.GetComponent<DropBombs>().DestroyBombsAndExplosions();
                    w1Level10Objects.spikeDown.Stop();
                    w1Level10Objects.spikeDown.transform.GetChild(0).localPosition = Vector3.zero;
                    w1Level10Objects.spikeDownTrigger.SetActive(true);

                    w1Level10Objects.spikeWallFall.Stop();
                    w1Level10Objects.spikeWallFall.transform.localPosition = new Vector3(4.052f, -0.508f, 0f);
                    w1Level10Objects.spikeWallFall.transform.localRotation = Quaternion.identity;
                    w1Level10Objects.spikeWallFallTrigger.SetActive(true);
                    // The empty submarine is hidden again; GetOutOfSubmarine is what shows it.
                    w1Level10Objects.subMarineEmpty.SetActive(false);
                    w1Level10Objects.getOutOfSubmarineTrigger.SetActive(true);
                    // Cancels a pending TestAddForce so a reset within 0.05 seconds of leaving the
                    // submarine cannot teleport the player afterwards.
                    CancelInvoke("TestAddForce");
                    w1Level10Objects.bricksThatBreakParent.SetActive(true);
                    // Bomb drops go back to the player's first child, undoing GetOutOfSubmarine,
                    // which moved them onto the submarine.
                    player.GetComponent<DropBombs>().SetBombDropPos(player.GetChild(0));
                    player.GetComponent<DropBombs>().StopDroppingBombs();
                    w1Level10Objects.startDroppingBombsTrigger.SetActive(true);

                    w1Level10Objects.bricksThatBreakParent1.SetActive(true);
                    break;
                case 10:
                    // Undoes W1L11DecrementScale by restoring scale 1 on all axes, reactivates
                    // every star brick and makes the faded bricks opaque.
                    w1Level11Objects.boxToScaleDown.transform.localScale = new Vector3(1, 1, 1);
                    for (int i = 0; i < w1Level11Objects.allBricksWithStars.Length; i++)
                    {
                        w1Level11Objects.allBricksWithStars[i].Activate();
                    }
                    for (int i = 0; i < w1Level11Objects.bricksToHalfAlpha.Length; i++)
                    {
                        w1Level11Objects.bricksToHalfAlpha[i].color = new Color(1f, 1f, 1f, 1f);
                    }
                    w1Level11Objects.onIceTrigger.SetActive(true);
                    break;
                case 11:
                    // Brick group goes back to local (2.633, -0.922) and all three level triggers
                    // return, including both ice switches.
                    w1Level12Objects.brickGroupMoveAnim.Stop();
                    w1Level12Objects.brickGroupMoveAnim.transform.localPosition = new Vector3(2.633f, -0.922f, 0f);
                    w1Level12Objects.brickGroupMoveTrigger.SetActive(true);
                    w1Level12Objects.setOnIceTrigger.SetActive(true);
                    w1Level12Objects.setNotOnIceTrigger.SetActive(true);
                    break;
                case 12:
                    // These levels delegate their reset entirely to their own helper components.
                    w1Level13Objects.w1L13PlatMove.ResetPlatform();
                    break;
                case 13:
                    w1Level14Objects.spikesStartMoveTrigger.SetActive(true);
                    w1Level14Objects.w1L14SpikesAnim.Stop();
                    break;
                case 14:
                    w1Level15Objects.whiteTriggerManager.ResetALL();
                    break;
                case 15:
                    // Both end-of-world spikes are stopped with their moving child zeroed, and
                    // both menu triggers are reactivated.
                    w1LevelEndObjects.spikeRateAnim.Stop();
                    w1LevelEndObjects.spikeRateAnim.transform.GetChild(0).transform.localPosition = Vector3.zero;
                    w1LevelEndObjects.spikeMainMenuAnim.Stop();
                    w1LevelEndObjects.spikeMainMenuAnim.transform.GetChild(0).transform.localPosition = Vector3.zero;
                    w1LevelEndObjects.mainMenuOpenTrigger.SetActive(true);
                    w1LevelEndObjects.rateOpenTrigger.SetActive(true);
                    break;
            }
            #endregion
        }
        else if (_world == GameManager.World.newWorld)
        {
            #region new world
            // New-world levels. Indices 10 and 22 have no work; 2 and 10 have empty cases.
            switch (_currentLevel)
            {

                case 1:
                    // Zeroes each of the eleven spike children and reactivates its trigger; the
                    // colliders are turned off below.
                    level6Objects.spikeAnimTopLeft1.transform.GetChild(0).transform.localPosition = Vector3.zero;
                    level6Objects.spikeTriggerTopLeft1.SetActive(true);

                    level6Objects.spikeAnimTopLeft2.transform.GetChild(0).transform.localPosition = Vector3.zero;
                    level6Objects.spikeTriggerTopLeft2.SetActive(true);

                    level6Objects.spikeAnimBottomLeft1.transform.GetChild(0).transform.localPosition = Vector3.zero;
                    level6Objects.spikeTriggerBottomLeft1.SetActive(true);

                    level6Objects.spikeAnimBottomLeft2.transform.GetChild(0).transform.localPosition = Vector3.zero;
                    level6Objects.spikeTriggerBottomLeft2.SetActive(true);

                    level6Objects.spikeAnimBottom1.transform.GetChild(0).transform.localPosition = Vector3.zero;
                    level6Objects.spikeTriggerBottom1.SetActive(true);

                    level6Objects.spikeAnimBottom2.transform.GetChild(0).transform.localPosition = Vector3.zero;
                    level6Objects.spikeTriggerBottom2.SetActive(true);

                    level6Objects.spikeAnimBottomRight1.transform.GetChild(0).transform.localPosition = Vector3.zero;
                    level6Objects.spikeTriggerBottomRight1.SetActive(true);

                    level6Objects.spikeAnimTopRight1.transform.GetChild(0).transform.localPosition = Vector3.zero;
                    level6Objects.spikeTriggerTopRight1.SetActive(true);

                    level6Objects.spikeAnimAfterTop.transform.GetChild(0).transform.localPosition = Vector3.zero;
                    level6Objects.spikeTriggerAfterTop.SetActive(true);

                    level6Objects.spikeAnimBottom3.transform.GetChild(0).transform.localPosition = Vector3.zero;
                    level6Objects.spikeTriggerBottom3.SetActive(true);

                    level6Objects.spikeAnimBottom4.transform.GetChild(0).transform.localPosition = Vector3.zero;
                    level6Objects.spikeTriggerBottom4.SetActive(true);

                    // With the colliders off, the spikes cannot hurt the player until the handler
                    // turns the collider on when that spike plays.
                    level6Objects.spikeAnimTopLeft1.transform.GetChild(0).GetComponent<PolygonCollider2D>().enabled = false;

                    level6Objects.spikeAnimTopLeft2.transform.GetChild(0).GetComponent<PolygonCollider2D>().enabled = false;

                    level6Objects.spikeAnimBottomLeft1.transform.GetChild(0).GetComponent<PolygonCollider2D>().enabled = false;

                    level6Objects.spikeAnimBottomLeft2.transform.GetChild(0).GetComponent<PolygonCollider2D>().enabled = false;

                    level6Objects.spikeAnimBottom1.transform.GetChild(0).GetComponent<PolygonCollider2D>().enabled = false;

                    level6Objects.spikeAnimBottom2.transform.GetChild(0).GetComponent<PolygonCollider2D>().enabled = false;

                    level6Objects.spikeAnimBottomRight1.transform.GetChild(0).GetComponent<PolygonCollider2D>().enabled = false;

                    level6Objects.spikeAnimTopRight1.transform.GetChild(0).GetComponent<PolygonCollider2D>().enabled = false;

                    level6Objects.spikeAnimAfterTop.transform.GetChild(0).GetComponent<PolygonCollider2D>().enabled = false;

                    level6Objects.spikeAnimBottom3.transform.GetChild(0).GetComponent<PolygonCollider2D>().enabled = false;

                    level6Objects.spikeAnimBottom4.transform.GetChild(0).GetComponent<PolygonCollider2D>().enabled = false;
                    break;
                case 2:

                    break;
                case 3:
                    // Turns off the follow flag first so Update stops moving the spike. The follow
                    // trigger stays off until SpikeFromGround turns it on again.
                    level8MakeSpikeFollowPlayer = false;
                    level8Objects.spikeFromGroundTrigger.SetActive(true);
                    level8Objects.makeSpikeFollowPlayerTrigger.SetActive(false);
                    level8Objects.brickSpikeFallTrigger.SetActive(true);
                    level8Objects.spikeThatFollowsPlayer.transform.localPosition = Vector3.zero;
                    // Restores the world position cached in Awake rather than a hard-coded value.
                    level8Objects.brickSpikeFall.transform.position = level8Objects.brickSpikeFallStartPos;
                    level8Objects.platformThatRotates.ResetRotation();
                    break;
                case 4:
                    level10Objects.topSpikeTrigger.SetActive(true);
                    level10Objects.groundSpikesTrigger.SetActive(true);
                    level10Objects.topSpike.transform.GetChild(0).transform.localPosition = Vector3.zero;
                    // Level 10 obstacles are hidden again and their rotation speed restored to 0.8
                    // by HideLevel10Obstacles.
                    HideLevel10Obstacles();
                    break;
                case 5:
                    // Puts the long spike back at a fixed world position and lets it reset its own
                    // state.
                    level9Objects.extraLongSpike.gameObject.transform.position = new Vector3(-0.723f, 0.8836533f, 0f);
                    level9Objects.extraLongSpike.GetComponent<AnimateExtraLongSpike>().ResetState();
                    level9Objects.spikeFromGround.transform.GetChild(0).transform.localPosition = Vector3.zero;
                    level9Objects.spikeFromGroundTrigger.SetActive(true);
                    level9Objects.spikeLeftToRightTrigger.SetActive(true);
                    // Cancels the spike scheduled 1.2 seconds after its trigger, then rewinds that
                    // spike's child to local (-0.03, 2.22).
                    CancelInvoke("L9SpikeLeftToRight");
                    level9Objects.spikeLeftToRight.Stop();
                    level9Objects.spikeLeftToRight.transform.GetChild(0).transform.localPosition = new Vector3(-0.03f, 2.22f, 0f);
                    break;
                case 6:
                    // Both halves of the centre pipe platform stop and return to x 0.99 and 1.3 at
                    // y -0.4.
                    w2Level7Objects.centerPipePlatformLeftAnim.Stop();
                    w2Level7Objects.centerPipePlatformRightAnim.Stop();
                    w2Level7Objects.centerPipePlatformLeftAnim.transform.localPosition = new Vector3(0.99f, -0.4f, 0f);
                    w2Level7Objects.centerPipePlatformRightAnim.transform.localPosition = new Vector3(1.3f, -0.4f, 0f);
                    w2Level7Objects.centerPipePlatformMoveTrigger.SetActive(true);

                    w2Level7Objects.spikeFromLeft.Stop();
                    w2Level7Objects.spikeFromLeft.transform.GetChild(0).transform.localPosition = Vector3.zero;
                    w2Level7Objects.spikeFromLeftTrigger.SetActive(true);
                    // Puts the three-step chain back at its first step: OnThePlatform on, the
                    // later two off.
                    w2Level7Objects.onThePlatformTrigger.SetActive(true);
                    w2Level7Objects.checkForJumpTrigger.SetActive(false);
                    w2Level7Objects.checkForGroundTrigger.SetActive(false);
                    w2Level7Objects.spikeFromBottom.Stop();
                    w2Level7Objects.spikeFromBottom.transform.GetChild(0).transform.localPosition = Vector3.zero;
                    break;
                case 7:
                    // Stops the wall, the spiked ball, the bricks and the button brick, and
                    // returns each to its fixed local pose.
                    w2Level8Objects.wallFallAnim.Stop();
                    w2Level8Objects.wallFallAnim.transform.localPosition = Vector3.zero;

                    w2Level8Objects.ballWithSpikeAnim.Stop();
                    w2Level8Objects.ballWithSpikeAnim.transform.localPosition = new Vector3(5.620999f, 1.543f, 0f);

                    w2Level8Objects.bricksToLeftAnim.Stop();
                    w2Level8Objects.bricksToLeftAnim.transform.localPosition = Vector3.zero;

                    w2Level8Objects.brickWithButtonAnim.Stop();
                    // The button under the brick resets itself before the brick is moved back.
                    w2Level8Objects.brickWithButtonAnim.transform.GetChild(0).GetComponent<PressingButtonScript>().ResetButton();
                    w2Level8Objects.brickWithButtonAnim.transform.localPosition = new Vector3(2.04f, 1.057f, 0f);

                    // Disabled again here; W2L8PlayBrickWithButton is the only shown code that
                    // enables it.
                    w2Level8Objects.brickWithButtonTriggerBoxCollider.enabled = false;

                    w2Level8Objects.spikeFromRightSide.Stop();
                    w2Level8Objects.spikeFromRightSide.transform.GetChild( 0).transform.localPosition = Vector3.zero;
                    // The right-side spike's collider stays off until its trigger fires.
                    w2Level8Objects.spikeFromRightSide.transform.GetChild( 0).GetComponent<PolygonCollider2D>().enabled = false;
                    w2Level8Objects.spikeFromRightSideTrigger.SetActive(true);
                    break;
                case 8:
                    // Clears the two spike children and reactivates both triggers. These clips are
                    // not stopped here.
                    w2Level9Objects.spikeLeftTrigger.SetActive(true);
                    w2Level9Objects.spikeTopTrigger.SetActive(true);
                    w2Level9Objects.spikeLeftAnim.transform.GetChild(0).localPosition = Vector3.zero;
                    w2Level9Objects.spikeTopAnim.transform.GetChild(0).localPosition = Vector3.zero;
                    break;
                case 9:
                    // The bouncing brick returns to local (2.275, 0.747).
                    w2Level10Objects.brickBounceAnim.Stop();
                    w2Level10Objects.brickBounceAnim.transform.localPosition = new Vector3(2.275f, 0.747f, 0f);
                    w2Level10Objects.brickBounceTrigger.SetActive(true);
                    break;
                case 10:

                    break;
                case 11:
                    // All five bricks get the uncracked sprite back before the falling group is
                    // rewound.
                    w2Level12Objects.brick1.sprite = w2Level12Objects.normalTileset15;
                    w2Level12Objects.brick2.sprite = w2Level12Objects.normalTileset15;
                    w2Level12Objects.brick3.sprite = w2Level12Objects.normalTileset15;
                    w2Level12Objects.brick4.sprite = w2Level12Objects.normalTileset15;
                    w2Level12Objects.brick5.sprite = w2Level12Objects.normalTileset15;

                    w2Level12Objects.bricksFallAnim.Stop();
                    w2Level12Objects.bricksFallAnim.transform.localPosition = new Vector3(0f, 1.765f, 0f);
                    w2Level12Objects.bricksFallTrigger.SetActive(true);
                    // The falling group's kill collider is turned off through its own handler.
                    w2Level12Objects.bricksFallAnim.GetComponent<BricksFallAnimHandler>().DisableKillCollider();

                    w2Level12Objects.spike1Anim.Stop();
                    w2Level12Objects.spike1Anim.transform.GetChild(0).localPosition = Vector3.zero;
                    w2Level12Objects.spike1Trigger.SetActive(true);

                    w2Level12Objects.spike2Anim.Stop();
                    w2Level12Objects.spike2Anim.transform.GetChild(0).localPosition = Vector3.zero;
                    w2Level12Objects.spike2Trigger.SetActive(true);

                    w2Level12Objects.spike3Anim.Stop();
                    w2Level12Objects.spike3Anim.transform.GetChild(0).localPosition = Vector3.zero;
                    w2Level12Objects.spike3Trigger.SetActive(true);

                    break;
                case 12:
                    // The fire stick resets itself; the brick that falls on it goes back to local
                    // (0.151, 1.045).
                    w2Level13Objects.FireBallAddForceScript.ResetFireStick();
                    w2Level13Objects.brickFallToFireBallAnim.Stop();
                    w2Level13Objects.brickFallToFireBallAnim.transform.localPosition = new Vector3(0.151f, 1.045f, 0f);
                    w2Level13Objects.brickFallOnFireTrigger.SetActive(true);
                    break;
                case 13:
                    // All three intact pipes are shown again; W2L14BreakPipe hides them.
                    w2Level14Objects.pipeNormal1.SetActive(true);
                    w2Level14Objects.pipeNormal2.SetActive(true);
                    w2Level14Objects.pipeNormal3.SetActive(true);

                    // Active star trigger pair starts on ActivateMovingStar; the handler swaps
                    // which of the two is active each time one fires.
                    w2Level14Objects.activateMovingStarTrigger.SetActive(true);
                    w2Level14Objects.instantiateMovingStarTrigger.SetActive(false);

                    // Turns off water for every pipe and destroys the water already spawned, then
                    // marks every pipe unbroken.
                    w2Level14Objects.testPipeWater.waterPipe1On = false;
                    w2Level14Objects.testPipeWater.waterPipe2On = false;
                    w2Level14Objects.testPipeWater.waterPipe3On = false;
                    w2Level14Objects.testPipeWater.DestroyAllWater();
                    w2Level14Objects.testPipeWater.waterPipe1Broken = false;
                    w2Level14Objects.testPipeWater.waterPipe2Broken = false;
                    w2Level14Objects.testPipeWater.waterPipe3Broken = false;
                    break;
                case 14:
                    // The platform handler resets itself; the right spike is rewound and its
                    // trigger reactivated.
                    w2Level15Objects.w2L15PlatMoveHandler.ResetPlatform();

                    w2Level15Objects.spikeFromRightAnim.Stop();
                    w2Level15Objects.spikeFromRightAnim.transform.GetChild(0).transform.localPosition = Vector3.zero;
                    w2Level15Objects.spikeFromRightTrigger.SetActive(true);
                    break;
                case 15:
                    w2Level16Objects.w2L16PlatMoveHandler.ResetPlatform();
                    break;
                case 16:
                    // Stops the brick sequence if it has ever been started, so no more bricks are
                    // played after the reset.
                    if (w2L17BricksFall!=null)
                    {
                        StopCoroutine(w2L17BricksFall);
                    }

                    // Stops every brick clip and zeroes its local position.
                    for (int i = 0; i < w2Level17Objects.brickFallAnims.Length; i++)
                    {
                        w2Level17Objects.brickFallAnims[i].GetComponent<Animation>().Stop();
                        w2Level17Objects.brickFallAnims[i].transform.localPosition = Vector3.zero;
                    }
                    // Element 14 does not rest at the local origin; it goes back to (-2.12,
                    // 1.1833) after the loop above zeroed it.
                    w2Level17Objects.brickFallAnims[14].transform.localPosition = new Vector3(-2.12f, 1.1833f, 0f);
                    w2Level17Objects.brickFallStartTrigger.SetActive(true);

                    // The four spike-above triggers stay off until BrickFallStart turns them on,
                    // so those spikes cannot fire before the bricks start.
                    w2Level17Objects.spikeAbove1Trigger.SetActive(false);
                    w2Level17Objects.spikeAbove2Trigger.SetActive(false);
                    w2Level17Objects.spikeAbove3Trigger.SetActive(false);
                    w2Level17Objects.spikeAbove4Trigger.SetActive(false);

                    w2Level17Objects.spikeAbove1Anim.Stop();
                    w2Level17Objects.spikeAbove1Anim.transform.GetChild(0).transform.localPosition = Vector3.zero;

                    w2Level17Objects.spikeAbove2Anim.Stop();
                    w2Level17Objects.spikeAbove2Anim.transform.GetChild(0).transform.localPosition = Vector3.zero;

                    w2Level17Objects.spikeAbove3Anim.Stop();
                    w2Level17Objects.spikeAbove3Anim.transform.GetChild(0).transform.localPosition = Vector3.zero;

                    w2Level17Objects.spikeAbove4Anim.Stop();
                    w2Level17Objects.spikeAbove4Anim.transform.GetChild(0).transform.localPosition = Vector3.zero;
                    break;
                case 17:
                    // Rewinds the right spike, reactivates its trigger and turns the laser off.
                    w2Level18Objects.spikeRightAnim.Stop();
                    w2Level18Objects.spikeRightAnim.transform.GetChild(0).transform.localPosition = Vector3.zero;
                    w2Level18Objects.spikeRightTrigger.SetActive(true);
                    w2Level18Objects.laser.SetActive(false);
                    break;
                case 18:
                    // Both ball generators reset themselves; level index 19 also shows its three
                    // blocks again.
                    w2Level19Objects.ballGenerator.GetComponent<BallGenerator>().ResetAll();
                    break;
                case 19:
                    w2Level20Objects.ballGenerator.GetComponent<BallGeneratorLevel20>().ResetAll();
                    w2Level20Objects.block1.SetActive(true);
                    w2Level20Objects.block2.SetActive(true);
                    w2Level20Objects.block3.SetActive(true);
                    break;
                case 20:
                    // Stops the wing clip, then restores the world rotation, world position and
                    // parent of the wings, and returns the player to normal controls.
                    w2Level21Objects.wings.GetComponent<Animation>().Stop();
                    w2Level21Objects.wings.transform.rotation = Quaternion.identity;
                    w2Level21Objects.wings.transform.position = w2Level21Objects.wingsStartPos;
                    w2Level21Objects.wings.transform.SetParent(w2Level21Objects.wingsDefaultParent);
                    player.GetComponent<PlayerManager>().SwitchControls(PlayerManager.CurrentControls.normal);
                    break;
                case 21:
                    // Level index 21 equips the wings at once instead of resetting them.
                    player.GetComponent<PlayerManager>().ActivateWings(w2Level21Objects.wings);
                    break;
                case 23:
                    // Reactivates the three button triggers and returns the wings and controls to
                    // the same start state as index 20. The wing clip is not stopped in this case.
                    level5Objects.mainMenuTrigger.SetActive(true);
                    level5Objects.rateTrigger.SetActive(true);
                    level5Objects.cautionTrigger.SetActive(true);
                    w2Level21Objects.wings.transform.rotation = Quaternion.identity;
                    w2Level21Objects.wings.transform.position = w2Level21Objects.wingsStartPos;
                    w2Level21Objects.wings.transform.SetParent(w2Level21Objects.wingsDefaultParent);
                    player.GetComponent<PlayerManager>().SwitchControls(PlayerManager.CurrentControls.normal);
                    break;
            }
            #endregion
        }
    }

    /// <summary>
    /// Called when a brick is broken. The list is not checked for duplicates, but reviving a brick
    /// twice has no further effect.
    /// </summary>
    public void AddBrickToList(GameObject brick)
    {
        w1Level5Objects.allBricksDestroyed.Add(brick);
    }

    /// <summary>
    /// Plays the clip that moves the blocking brick into place; ResetAll rewinds it to local (-0.5,
    /// 2.075).
    /// </summary>
    public void MoveBlockFromTopToBlock()
    {
        w1Level5Objects.brickThatBlocksEntranceAnim.Play();
    }


    /// <summary>
    /// The next three methods are public entry points that start level 8 new-world clips without
    /// going through TriggerAnimation.
    /// </summary>
    public void W2L8TimeForWallToFall()
    {
        w2Level8Objects.wallFallAnim.Play();
    }

    public void W2L8PlaySpikeLeftToRightAnim()
    {
        w2Level8Objects.ballWithSpikeAnim.Play();
        w2Level8Objects.bricksToLeftAnim.Play();
    }

    /// <summary>
    /// The button brick's trigger collider is turned on together with the clip, so it can only be
    /// hit once the brick is moving.
    /// </summary>
    public void W2L8PlayBrickWithButton()
    {
        w2Level8Objects.brickWithButtonAnim.Play();
        w2Level8Objects.brickWithButtonTriggerBoxCollider.enabled = true;
    }



    /// <summary>
    /// Makes both obstacles visible and stops the rotating brick by setting its speed to 0.
    /// </summary>
    public void ShowLevel10Obstacles()
    {
        level10Objects.rotatingBrick.GetComponent<SpriteRenderer>().enabled = true;
        level10Objects.rotatingBrick.GetComponent<RotateBlockAroundBrick>().RotateSpeed = 0;
        level10Objects.stillBrick.GetComponent<SpriteRenderer>().enabled = true;
    }

    /// <summary>
    /// Hides both obstacles and sets the rotation speed to 0.8. Rotation and visibility are inverse
    /// here: hidden means turning, shown means still.
    /// </summary>
    public void HideLevel10Obstacles()
    {
        level10Objects.rotatingBrick.GetComponent<SpriteRenderer>().enabled = false;
        level10Objects.stillBrick.GetComponent<SpriteRenderer>().enabled = false;
        level10Objects.rotatingBrick.GetComponent<RotateBlockAroundBrick>().RotateSpeed = 0.8f;
    }


    #region TriggerAnimation
    /// <summary>
    /// Central dispatch: each code selects one handler, and any other code does nothing. The codes
    /// are not the same as ResetAll's indices. Single digits 2 to 10 reach the LevelN handlers,
    /// multiples of ten reach the other classic handlers, the 2xx and 2000 codes reach the W2
    /// handlers, and 100, 1000, 1100, 1200 and 1400 reach the remaining W1 handlers. The checks are
    /// separate ifs, but the codes are distinct, so at most one handler runs.
    /// </summary>
    public void TriggerAnimation(int level, string type)
    {
        #region originalwordl
        if (level == 2)
        {
            HandleLevel2Animations(type);
        }
        if (level == 3)
        {
            HandleLevel3Animations(type);
        }
        if (level == 4)
        {
            HandleLevel4Animations(type);
        }
        if (level == 5)
        {
            HandleLevel5Animations(type);
        }
        if (level == 6)
        {
            HandleLevel6Animations(type);
        }
        if (level == 7)
        {
            HandleLevel7Animations(type);
        }
        if (level == 8)
        {
            HandleLevel8Animations(type);
        }
        if (level == 9)
        {
            HandleLevel9Animations(type);
        }
        if (level == 10)
        {
            HandleLevel10Animations(type);
        }
        // Code 50 reaches HandleW1L5Animations, which does nothing for any type.
        if (level == 50)
        {
            HandleW1L5Animations(type);
        }
        if (level == 60)
        {
            HandleLevel6NewAnimations(type);
        }
        if (level == 70)
        {
            HandleLevel7NewAnimations(type);
        }
        if (level == 80)
        {
            HandleLevel8NewAnimations(type);
        }
        if (level == 90)
        {
            HandleLevel9NewAnimations(type);
        }
        if (level == 270)
        {
            HandleW2L7Animations(type);
        }
        if (level == 280)
        {
            HandleW2L8Animations(type);
        }
        if (level == 290)
        {
            HandleW2L9Animations(type);
        }
        // Code 2000, not 210, selects the W2 level 10 handler.
        if (level == 2000)
        {
            HandleW2L10Animations(type);
        }
        if (level == 212)
        {
            HandleW2L12Animations(type);
        }
        if (level == 213)
        {
            HandleW2L13Animations(type);
        }
        if (level == 214)
        {
            HandleW2L14Animations(type);
        }
        if (level == 215)
        {
            HandleW2L15Animations(type);
        }
        if (level == 216)
        {
            HandleW2L16Animations(type);
        }
        if (level == 217)
        {
            HandleW2L17Animations(type);
        }
        if (level == 218)
        {
            HandleW2L18Animations(type);
        }
        if (level == 221)
        {
            HandleW2L21Animations(type);
        }
        // Code 100 reaches the end-of-world handler.
        if (level == 100)
        {
            HandleW1LEndAnimations(type);
        }
        if (level == 1000)
        {
            HandleW1L10Animations(type);
        }
        if (level == 1100)
        {
            HandleW1L11Animations(type);
        }
        if (level == 1200)
        {
            HandleW1L12Animations(type);
        }
        if (level == 1400)
        {
            HandleW1L14Animations(type);
        }
        #endregion
    }

    #region W2L10Triggers
    /// <summary>
    /// Every handler below tests type with Contains, which is ordinal and case-sensitive. One type
    /// string can fire several branches if it contains several keys, and an empty or unmatched type
    /// does nothing.
    /// </summary>
    public void HandleW2L10Animations(string type)
    {
        if (type.Contains("BrickBounceStart"))
        {
            w2Level10Objects.brickBounceAnim.Play();
            // Deactivating the trigger after it fires makes each trap one-shot until ResetAll
            // reactivates it; most branches below follow the same pattern.
            w2Level10Objects.brickBounceTrigger.SetActive(false);
        }
    }
    #endregion

    #region W2L9Triggers
    /// <summary>
    /// The left and top spikes fire independently, each once per reset.
    /// </summary>
    public void HandleW2L9Animations(string type)
    {
        if (type.Contains("SpikeLeft"))
        {
            w2Level9Objects.spikeLeftAnim.Play();
            w2Level9Objects.spikeLeftTrigger.SetActive(false);
        }
        if (type.Contains("SpikeTop"))
        {
            w2Level9Objects.spikeTopAnim.Play();
            w2Level9Objects.spikeTopTrigger.SetActive(false);
        }
    }
    #endregion


    #region W2L17Trigger
    /// <summary>
    /// Starting the fall plays brick 0 at once, resets the inter-brick delay to 0.15 seconds and
    /// starts the coroutine for bricks 1 to 14. It also turns on the four spike-above triggers,
    /// which stay off until then.
    /// </summary>
    public void HandleW2L17Animations(string type)
    {
        if (type.Contains("BrickFallStart"))
        {
            w2Level17Objects.brickFallStartTrigger.SetActive(false);
            w2Level17Objects.brickFallAnims[0].Play();
            timeToWait = 0.15f;
            // Started by method name; the returned Coroutine is kept so ResetAll can stop it with
            // StopCoroutine.
            w2L17BricksFall = StartCoroutine("W2L17StartFallingOtherBricks");

            w2Level17Objects.spikeAbove1Trigger.SetActive(true);
            w2Level17Objects.spikeAbove2Trigger.SetActive(true);
            w2Level17Objects.spikeAbove3Trigger.SetActive(true);
            w2Level17Objects.spikeAbove4Trigger.SetActive(true);
        }
        if (type.Contains("SpikeAbove1"))
        {
            w2Level17Objects.spikeAbove1Anim.Play();
            w2Level17Objects.spikeAbove1Trigger.SetActive(false);
        }
        if (type.Contains("SpikeAbove2"))
        {
            w2Level17Objects.spikeAbove2Anim.Play();
            w2Level17Objects.spikeAbove2Trigger.SetActive(false);
        }
        if (type.Contains("SpikeAbove3"))
        {
            w2Level17Objects.spikeAbove3Anim.Play();
            w2Level17Objects.spikeAbove3Trigger.SetActive(false);
        }
        if (type.Contains("SpikeAbove4"))
        {
            w2Level17Objects.spikeAbove4Anim.Play();
            w2Level17Objects.spikeAbove4Trigger.SetActive(false);
        }
    }
    #endregion

    #region W2L18Trigger
    /// <summary>
    /// Shows the laser and schedules TurnOffLaser, so one trigger gives a 0.5 second pulse. A
    /// second trigger within that time schedules a second turn-off.
    /// </summary>
    public void HandleW2L18Animations(string type)
    {
        if (type.Contains("TurnOnLaser"))
        {
            w2Level18Objects.laser.gameObject.SetActive(true);
            Invoke("TurnOffLaser", 0.5f);
        }

        // Rewinds only through ResetAll, which also reactivates the trigger.
        if (type.Contains("SpikeRight"))
        {
            w2Level18Objects.spikeRightAnim.Play();
            w2Level18Objects.spikeRightTrigger.SetActive(false);
        }
    }

    #endregion

    #region W2L21Trigger
    /// <summary>
    /// Parents the wings to the player before activating them, so they move with the player;
    /// ResetAll puts them back under wingsDefaultParent.
    /// </summary>
    public void HandleW2L21Animations(string type)
    {
        if (type.Contains("GetWings"))
        {
            w2Level21Objects.wings.transform.SetParent(player);
            player.GetComponent<PlayerManager>().ActivateWings(w2Level21Objects.wings);
        }
    }
    
    #endregion



    /// <summary>
    /// Target of the Invoke in HandleW2L18Animations.
    /// </summary>
    void TurnOffLaser()
    {
        w2Level18Objects.laser.gameObject.SetActive(false);
    }

    /// <summary>
    /// Plays bricks 1 to 14 in order, waiting timeToWait before each. With 0.15 seconds, brick 1
    /// falls 0.15 seconds after brick 0 and brick 14 about 2.1 seconds after it.
    /// </summary>
    IEnumerator W2L17StartFallingOtherBricks()
    {
        int index = 1;
        while (true)
        {
            yield return new WaitForSeconds(timeToWait);
            w2Level17Objects.brickFallAnims[index].Play();
            index++;
            // After brick 13 the delay is set to 0.15 again for the last brick.
            if (index >13)
            {
                timeToWait = 0.15f;
            }
            // Index becomes 15 right after brick 14 plays, which ends the loop and the coroutine.
            if (index > 14)
            {
                break;
            }
        }
    }
    #region W2L16Triggers
    /// <summary>
    /// A matching type has no effect in this handler.
    /// </summary>
    public void HandleW2L16Animations(string type)
    {
        if (type.Contains("BrickFallToFireBall"))
        {
          
        }
    }
    #endregion

    #region W2L15Triggers
    /// <summary>
    /// Plays the right spike once and retires its trigger.
    /// </summary>
    public void HandleW2L15Animations(string type)
    {
        if (type.Contains("SpikeFromRight"))
        {
            w2Level15Objects.spikeFromRightAnim.Play();
            w2Level15Objects.spikeFromRightTrigger.SetActive(false);
        }
    }
    #endregion
    #region W2L14Triggers
    /// <summary>
    /// Spawns a moving star at world (2.617, 1.889) under the pipe-water object and swaps the
    /// trigger pair, so InstantiateMovingStar and ActivateMovingStar alternate. ResetAll does not
    /// remove spawned stars; they are destroyed only if other code removes them.
    /// </summary>
    public void HandleW2L14Animations(string type)
    {
        if (type.Contains("InstantiateMovingStar"))
        {
            GameObject starToInstantiate = Instantiate(w2Level14Objects.movingStarPrefab, new Vector3(2.617f, 1.889f, 0f), Quaternion.identity);
            starToInstantiate.transform.SetParent(w2Level14Objects.testPipeWater.transform);
            w2Level14Objects.activateMovingStarTrigger.SetActive(true);
            w2Level14Objects.instantiateMovingStarTrigger.SetActive(false);
        }
        // Turns the instantiate trigger back on, so each pass through this pair spawns one more
        // star.
        if (type.Contains("ActivateMovingStar"))
        {
            w2Level14Objects.instantiateMovingStarTrigger.SetActive(true);
            w2Level14Objects.activateMovingStarTrigger.SetActive(false);
        }
    }

    /// <summary>
    /// Compares whole names exactly, not with Contains. The numbering crosses over: Pipe1 in the
    /// name hides pipeNormal3 and sets waterPipe3Broken, Pipe3 hides pipeNormal1 and sets
    /// waterPipe1Broken, and Pipe2 maps to itself. Any other name changes nothing.
    /// </summary>
    public void W2L14BreakPipe(string _name)
    {
        if (_name == "MovingStarBreakPipe1")
        {
            w2Level14Objects.pipeNormal3.SetActive(false);
            w2Level14Objects.testPipeWater.waterPipe3Broken = true;
        }
        if (_name == "MovingStarBreakPipe2")
        {
            w2Level14Objects.pipeNormal2.SetActive(false);
            w2Level14Objects.testPipeWater.waterPipe2Broken = true;
        }
        if (_name == "MovingStarBreakPipe3")
        {
            w2Level14Objects.pipeNormal1.SetActive(false);
            w2Level14Objects.testPipeWater.waterPipe1Broken = true;
        }
    }

    /// <summary>
    /// Also uses exact names; here pipe N in the name sets waterPipeNOn directly, with no
    /// crossover.
    /// </summary>
    public void W2L14WaterPipeSet(string _name,bool _state)
    {
        if (_name == "W2L14WaterFromPipe1")
        {
            w2Level14Objects.testPipeWater.waterPipe1On = _state;
        }
        if (_name == "W2L14WaterFromPipe2")
        {
            w2Level14Objects.testPipeWater.waterPipe2On = _state;
        }
        if (_name == "W2L14WaterFromPipe3")
        {
            w2Level14Objects.testPipeWater.waterPipe3On = _state;
        }
    }

    /// <summary>
    /// Forwards to the pipe-water component to start the flow; the flags above decide which pipes
    /// run.
    /// </summary>
    public void ActivateWater()
    {
        w2Level14Objects.testPipeWater.StartWater();
    }
    #endregion

    #region W2L13Triggers
    /// <summary>
    /// Entry point that tells the fire stick to stop rotating and apply its force.
    /// </summary>
    public void W2L13FireBallStopAndBreak()
    {
        w2Level13Objects.FireBallAddForceScript.StopRotatingAndAddForce();
    }
    /// <summary>
    /// Drops the brick onto the fire ball once per reset.
    /// </summary>
    public void HandleW2L13Animations(string type)
    {
        if (type.Contains("BrickFallToFireBall"))
        {
            w2Level13Objects.brickFallToFireBallAnim.Play();
            w2Level13Objects.brickFallOnFireTrigger.SetActive(false);
        }
    }
    #endregion

    #region W2L12Triggers
    /// <summary>
    /// The crack branches only swap sprites and leave their triggers active, so firing one again
    /// just assigns the same cracked sprite. The fall and the three spikes are one-shot.
    /// </summary>
    public void HandleW2L12Animations(string type)
    {
        if (type.Contains("brick1Crack"))
        {
            w2Level12Objects.brick1.sprite = w2Level12Objects.tileSet15WithCracks;
        }
        if (type.Contains("brick2Crack"))
        {
            w2Level12Objects.brick2.sprite = w2Level12Objects.tileSet15WithCracks;
        }
        if (type.Contains("brick3Crack"))
        {
            w2Level12Objects.brick3.sprite = w2Level12Objects.tileSet15WithCracks;
        }
        if (type.Contains("brick4Crack"))
        {
            w2Level12Objects.brick4.sprite = w2Level12Objects.tileSet15WithCracks;
        }
        if (type.Contains("brick5Crack"))
        {
            w2Level12Objects.brick5.sprite = w2Level12Objects.tileSet15WithCracks;
        }
        if (type.Contains("bricksFall"))
        {
            w2Level12Objects.bricksFallAnim.Play();
            w2Level12Objects.bricksFallTrigger.SetActive(false);
        }
        if (type.Contains("Spike1"))
        {
            w2Level12Objects.spike1Anim.Play();
            w2Level12Objects.spike1Trigger.SetActive(false);
        }
        if (type.Contains("Spike2"))
        {
            w2Level12Objects.spike2Anim.Play();
            w2Level12Objects.spike2Trigger.SetActive(false);
        }
        if (type.Contains("Spike3"))
        {
            w2Level12Objects.spike3Anim.Play();
            w2Level12Objects.spike3Trigger.SetActive(false);
        }
    }
    #endregion

    #region W1L14Triggers
    /// <summary>
    /// Retires the trigger before starting the spikes, which ResetAll stops and re-arms.
    /// </summary>
    public void HandleW1L14Animations(string type)
    {
        if (type.Contains("SpikeStartAnim"))
        {
            w1Level14Objects.spikesStartMoveTrigger.SetActive(false);
            w1Level14Objects.w1L14SpikesAnim.Play();
        }
    }
    #endregion


    #region W1L12Trigger
    /// <summary>
    /// Ice state lives on PlayerManager. SetOnIce turns it on with level 12 values and SetNotOnIce
    /// turns it off, and each trigger retires itself after firing.
    /// </summary>
    public void HandleW1L12Animations(string type)
    {
        if (type.Contains("BrickGroupMove"))
        {
            w1Level12Objects.brickGroupMoveAnim.Play();
            w1Level12Objects.brickGroupMoveTrigger.SetActive(false);
        }
        if (type.Contains("SetOnIce"))
        {
            player.GetComponent<PlayerManager>().onIce = true;
            player.GetComponent<PlayerManager>().SetW1L12IceValues();
            w1Level12Objects.setOnIceTrigger.SetActive(false);
        }
        if (type.Contains("SetNotOnIce"))
        {
            player.GetComponent<PlayerManager>().onIce = false;
            w1Level12Objects.setNotOnIceTrigger.SetActive(false);
        }
    }
    #endregion
    #region W1L11Trigger
    /// <summary>
    /// AlphaToHalf fades the listed bricks to alpha 0.1 and can fire repeatedly. SetOnIce puts the
    /// player on ice with the level 11 values and then retires its trigger.
    /// </summary>
    public void HandleW1L11Animations(string type)
    {
        if (type.Contains("AlphaToHalf"))
        {
            for (int i = 0; i < w1Level11Objects.bricksToHalfAlpha.Length; i++)
            {
                w1Level11Objects.bricksToHalfAlpha[i].color = new Color(1f, 1f, 1f, 0.1f);
            }
        }
        if (type.Contains("SetOnIce"))
        {
            player.GetComponent<PlayerManager>().onIce = true;
            player.GetComponent<PlayerManager>().SetW1L11IceValues();
            w1Level11Objects.onIceTrigger.SetActive(false);
        }

    }
    #endregion

    #region W1Level9Triggers
    /// <summary>
    /// StartScrollingCamera has no trigger to retire and can fire repeatedly. StartDroppingBombs
    /// starts the faster bomb drop once per reset.
    /// </summary>
    public void HandleLevel9NewAnimations(string type)
    {
        if (type.Contains("StartScrollingCamera"))
        {
            w1Level9Objects.scrollCameraObject.StartScrollingCamera();
        }
        if (type.Contains("StartDroppingBombs"))
        {
            player.GetComponent<DropBombs>().StartDroppingBombsFaster();
            w1Level9Objects.startDroppingBombsTrigger.SetActive(false);
        }
    }
    #endregion

    #region W1Level10Triggers
    /// <summary>
    /// Handles the classic submarine level: two one-shot spikes, leaving the submarine and starting
    /// bombs.
    /// </summary>
    public void HandleW1L10Animations(string type)
    {
        if (type.Contains("SpikeDown"))
        {
            w1Level10Objects.spikeDown.Play();
            w1Level10Objects.spikeDownTrigger.SetActive(false);
        }
        if (type.Contains("SpikeWallFall"))
        {
            w1Level10Objects.spikeWallFall.Play();
            w1Level10Objects.spikeWallFallTrigger.SetActive(false);
        }
        // Leaving the submarine shows the empty submarine, restores normal controls and moves bomb
        // drops onto the submarine. About 0.05 seconds later TestAddForce launches the player, and
        // controls stay ignored for 0.5 seconds so input does not cancel the launch.
        if (type.Contains("GetOutOfSubmarine"))
        {
            w1Level10Objects.subMarineEmpty.SetActive(true);
            w1Level10Objects.getOutOfSubmarineTrigger.SetActive(false);
            player.GetComponent<PlayerManager>().SwitchControls(PlayerManager.CurrentControls.normal);
            Invoke("TestAddForce", 0.05f);
            player.GetComponent<DropBombs>().SetBombDropPos(w1Level10Objects.subMarineEmpty.transform);
            player.GetComponent<PlayerManager>().ignoreControls = true;
            Invoke("ActivateControlsAgain", 0.5f);
        }
        // Starts the normal bomb drop; the level 9 handler uses the faster variant.
        if (type.Contains("StartDroppingBombs"))
        {
            w1Level10Objects.startDroppingBombsTrigger.SetActive(false);
            player.GetComponent<DropBombs>().StartDroppingBombs();
        }
    }
    /// <summary>
    /// Invoked 0.5 seconds after GetOutOfSubmarine to give input back to the player.
    /// </summary>
    public void ActivateControlsAgain()
    {
        player.GetComponent<PlayerManager>().ignoreControls = false;
    }

    /// <summary>
    /// Places the player at posToSet and adds a force of (120, 300) in the Rigidbody2D's default
    /// force mode, which sends the player up and to the right.
    /// </summary>
    public void TestAddForce()
    {
        player.transform.position = w1Level10Objects.posToSet.position;
        player.GetComponent<Rigidbody2D>().AddForce(new Vector2(120f,300f));
    }
    #endregion

    #region W1LEndTriggers
    /// <summary>
    /// Key overlap matters here: TeleportEndRate also contains EndRate and TeleportMainMenu also
    /// contains MainMenu. Either teleport type therefore also plays its spike, retires its trigger
    /// and schedules Rate or MainMenu one second later.
    /// </summary>
    public void HandleW1LEndAnimations(string type)
    {
        if (type.Contains("TeleportEndRate"))
        {
            player.transform.position = w1LevelEndObjects.teleportPosRate.transform.position;
        }
        if (type.Contains("TeleportMainMenu"))
        {
            player.transform.position = w1LevelEndObjects.teleportPosMainMeu.transform.position;
        }

        // The one-second delay lets the spike clip play before the rate page opens.
        if (type.Contains("EndRate"))
        {
            w1LevelEndObjects.spikeRateAnim.Play();
            w1LevelEndObjects.rateOpenTrigger.SetActive(false);
            Invoke("Rate", 1f);
        }
        if (type.Contains("MainMenu"))
        {
            w1LevelEndObjects.spikeMainMenuAnim.Play();
            w1LevelEndObjects.mainMenuOpenTrigger.SetActive(false);
            Invoke("MainMenu", 1f);
        }
    }

    /// <summary>
    /// Logs an analytics event and then opens the store page through Application.OpenURL.
    /// </summary>
    void Rate()
    {
        UnityAnalyticsManager._instance.TrackAnEvent("Rate Button Clicked", "From Game");
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.velterel.retrottrapadventureandroid");
    }

    /// <summary>
    /// Reloads the game through the UI manager, which ends this level.
    /// </summary>
    void MainMenu()
    {
        UIManager._instance.ReloadGame();
    }



    #endregion

    #region W1Level8Triggers
    /// <summary>
    /// SpikeMove starts the spike ball clip; ShowNextLevel asks GameManager to reveal the next
    /// level. Both retire their triggers.
    /// </summary>
    public void HandleLevel8NewAnimations(string type)
    {
        if (type.Contains("SpikeMove"))
        {
            w1Level8Objects.spikeBallMoveAnim.Play();
            w1Level8Objects.spikeBallMoveTrigger.SetActive(false);

        }
        if (type.Contains("ShowNextLevel"))
        {
            GameManager.instance.W1L78ShowNextLevel();
            w1Level8Objects.showNextLevelTrigger.SetActive(false);
        }
    }
    /// <summary>
    /// Hides the empty submarine; ResetAll for level index 7 shows it again.
    /// </summary>
    public void HideLevel8Submarine()
    {
        w1Level8Objects.submarineEmpty.SetActive(false);
    }
    #endregion

    #region W1Level5Triggers
    /// <summary>
    /// A type of any value has no effect in this handler.
    /// </summary>
    public void HandleW1L5Animations(string type)
    {

    }
    #endregion

    #region W2L7Triggers
    /// <summary>
    /// CenterPipePlatformMove and SpikeFromLeft are one-shot. The last three keys walk the chain
    /// described on onThePlatformTrigger; each step turns off its own trigger and turns on the
    /// next.
    /// </summary>
    public void HandleW2L7Animations(string type)
    {
        if (type.Contains("CenterPipePlatformMove"))
        {
            w2Level7Objects.centerPipePlatformLeftAnim.Play();
            w2Level7Objects.centerPipePlatformRightAnim.Play();
            w2Level7Objects.centerPipePlatformMoveTrigger.SetActive(false);
        }

        if (type.Contains("SpikeFromLeft"))
        {
            w2Level7Objects.spikeFromLeft.Play();
            w2Level7Objects.spikeFromLeftTrigger.SetActive(false);
        }

        // Reaching the platform only arms the jump check; nothing else happens yet.
        if (type.Contains("OnThePlatform"))
        {
            w2Level7Objects.onThePlatformTrigger.SetActive(false);
            w2Level7Objects.checkForJumpTrigger.SetActive(true);
        }

        if (type.Contains("CheckForJump"))
        {
            w2Level7Objects.checkForJumpTrigger.SetActive(false);
            w2Level7Objects.checkForGroundTrigger.SetActive(true);
        }

        // Landing after the jump plays the bottom spike. This step has no trigger after it, so the
        // chain ends here until ResetAll.
        if (type.Contains("CheckForGround"))
        {
            w2Level7Objects.checkForGroundTrigger.SetActive(false);
            w2Level7Objects.spikeFromBottom.Play();
        }
    }
    #endregion

    #region W2L8Triggers
    /// <summary>
    /// Public way to hide the arrow without a trigger; the ShowArrow and HideArrow keys below do
    /// the same through TriggerAnimation.
    /// </summary>
    public void HideArrow()
    {
        w2Level8Objects.UIArrow.SetActive(false);
    }

    public void HandleW2L8Animations(string type)
    {

        // The collider is enabled before the clip starts, so the spike can hit the player from its
        // first frame.
        if (type.Contains("SpikeFromRightSide"))
        {
            w2Level8Objects.spikeFromRightSide.transform.GetChild(0).GetComponent<PolygonCollider2D>().enabled = true;
            w2Level8Objects.spikeFromRightSide.Play();
            w2Level8Objects.spikeFromRightSideTrigger.SetActive(false);
        }
        if (type.Contains("ShowArrow"))
        {
            w2Level8Objects.UIArrow.SetActive(true);
        }
        if (type.Contains("HideArrow"))
        {
            w2Level8Objects.UIArrow.SetActive(false);
        }
    }
    #endregion

    #region W1Level7Triggers
    /// <summary>
    /// The side wall's BoxCollider2D is turned on when it starts to fall, and ResetAll turns it off
    /// again. The top spike and cannon branches are one-shot.
    /// </summary>
    public void HandleLevel7NewAnimations(string type)
    {
        if (type.Contains("SideWallFall"))
        {
            level7NewObjects.sideWallFallAnim.Play();
            level7NewObjects.sideWallFallAnim.GetComponent<BoxCollider2D>().enabled = true;
            level7NewObjects.sideWallFallTrigger.SetActive(false);
        }
        if (type.Contains("SpikeTopLast"))
        {
            level7NewObjects.spikeTopLast.Play();
            level7NewObjects.spikeTopLastTrigger.SetActive(false);
        }
        if (type.Contains("StartShootingCannon"))
        {
            level7NewObjects.cannon.GetComponent<CannonScript>().StartShootingCannon();
            level7NewObjects.startShootingCannonTrigger.SetActive(false);
        }
    }

    #endregion

    #region W1Level6Triggers
    /// <summary>
    /// Each of the six vertical spikes and the block below the path plays once per reset. The keys
    /// do not overlap, so a type fires only its own branch.
    /// </summary>
    public void HandleLevel6NewAnimations(string type)
    {
        if (type.Contains("FirstSpikeVerticalFollow"))
        {
            level6NewObjects.firstSpikeVerticalFollowSpike.Play();
            level6NewObjects.firstSpikeVerticalFollowTrigger.SetActive(false);
        }
        if (type.Contains("SecondSpikeVerticalFollow"))
        {
            level6NewObjects.secondSpikeVerticalFollow.Play();
            level6NewObjects.secondSpikeVerticalFollowTrigger.SetActive(false);
        }
        if (type.Contains("ThirdSpikeVerticalFollow"))
        {
            level6NewObjects.thirdSpikeVerticalFollow.Play();
            level6NewObjects.thirdSpikeVerticalFollowTrigger.SetActive(false);
        }
        if (type.Contains("FourthSpikeVerticalFollow"))
        {
            level6NewObjects.fourthSpikeVerticalFollow.Play();
            level6NewObjects.fourthSpikeVerticalFollowTrigger.SetActive(false);
        }
        if (type.Contains("FifthSpikeVerticalFollow"))
        {
            level6NewObjects.fifthSpikeVerticalFollow.Play();
            level6NewObjects.fifthSpikeVerticalFollowTrigger.SetActive(false);
        }
        if (type.Contains("SixthSpikeVerticalFollow"))
        {
            level6NewObjects.SixthSpikeVerticalFollow.Play();
            level6NewObjects.SixthSpikeVerticalFollowTrigger.SetActive(false);
        }
        if (type.Contains("BlockBelowPath"))
        {
            level6NewObjects.blockBelowPathAnim.Play();
            level6NewObjects.blockBelowPathTrigger.SetActive(false);
        }
        // The water gets the current player to follow, so SetPlayer must have run before this
        // trigger.
        if (type.Contains("WaterVerticalFollow"))
        {
            level6NewObjects.waterVerticalFollow.GetComponent<WaterVerticalFollow>().StartFollowingPlayer(player);
            level6NewObjects.waterVerticalFollowTrigger.SetActive(false);
        }
        // Deactivates the object held in hiddenPathParent; ResetAll reactivates it.
        if (type.Contains("ShowHiddenPath"))
        {
            level6NewObjects.hiddenPathParent.SetActive(false);
            level6NewObjects.showHiddenPathTrigger.SetActive(false);
        }
    }
    #endregion

    #region W1Level9Triggers
    /// <summary>
    /// ShowExtraLongSpike hands control to the spike's own component and has no trigger to retire.
    /// </summary>
    public void HandleLevel9Animations(string type)
    {
        if (type.Contains("ShowExtraLongSpike"))
        {
            level9Objects.extraLongSpike.GetComponent<AnimateExtraLongSpike>().Triggered();
        }
        if (type.Contains("SpikeFromGround"))
        {
            level9Objects.spikeFromGround.Play();
            level9Objects.spikeFromGroundTrigger.SetActive(false);
        }
        if (type.Contains("SpikeLeftToRight"))
        {
            // The spike runs 1.2 seconds after the trigger, through L9SpikeLeftToRight; ResetAll
            // cancels a pending call.
            Invoke("L9SpikeLeftToRight", 1.2f);
            level9Objects.spikeLeftToRightTrigger.SetActive(false);
        }
    }
    /// <summary>
    /// Target of the delayed Invoke above.
    /// </summary>
    void L9SpikeLeftToRight()
    {
        level9Objects.spikeLeftToRight.Play();
    }
    #endregion

    #region W1Level10Triggers
    /// <summary>
    /// GroundSpikes plays all seven ground spikes in the same frame and retires one shared trigger.
    /// </summary>
    public void HandleLevel10Animations(string type)
    {
        if (type.Contains("TopSpike"))
        {
            level10Objects.topSpike.Play();
            level10Objects.topSpikeTrigger.SetActive(false);
        }
        if (type.Contains("GroundSpikes"))
        {
            level10Objects.groundSpike1.Play();
            level10Objects.groundSpike2.Play();
            level10Objects.groundSpike3.Play();
            level10Objects.groundSpike4.Play();
            level10Objects.groundSpike5.Play();
            level10Objects.groundSpike6.Play();
            level10Objects.groundSpike7.Play();
            level10Objects.groundSpikesTrigger.SetActive(false);
        }
    }
    #endregion

    #region W1Level8Triggers
    /// <summary>
    /// SpikeFromGround also arms the follow trigger, so MakeSpikeFollowPlayer can only start once
    /// the ground spike has come out.
    /// </summary>
    public void HandleLevel8Animations(string type)
    {
        if (type.Contains("SpikeFromGround"))
        {
            level8Objects.spikeFromGround.Play();
            level8Objects.spikeFromGroundTrigger.SetActive(false);
            level8Objects.makeSpikeFollowPlayerTrigger.SetActive(true);

        }
        if (type.Contains("BrickSpikeFall"))
        {
            level8Objects.brickSpikeFall.Play();
            level8Objects.brickSpikeFallTrigger.SetActive(false);
        }

        // Sets the flag Update reads; it stays set until ResetAll clears it.
        if (type.Contains("MakeSpikeFollowPlayer"))
        {
            level8MakeSpikeFollowPlayer = true;
            level8Objects.makeSpikeFollowPlayerTrigger.SetActive(false);
        }
    }
    #endregion

    #region W1Level7Triggers
    /// <summary>
    /// A type of any value has no effect in this handler.
    /// </summary>
    public void HandleLevel7Animations(string type)
    {
    }
    #endregion

    #region W1Level6Triggers
    /// <summary>
    /// Each of the eleven spikes plays its clip, retires its trigger and turns on the
    /// PolygonCollider2D of its first child. That collider was turned off by ResetAll, so the spike
    /// is only harmful once it has been set off.
    /// </summary>
    public void HandleLevel6Animations(string type)
    {
        if (type.Contains("SpikeTopLeft1"))
        {
            level6Objects.spikeAnimTopLeft1.Play();
            level6Objects.spikeTriggerTopLeft1.SetActive(false);
            level6Objects.spikeAnimTopLeft1.transform.GetChild(0).GetComponent<PolygonCollider2D>().enabled = true;
        }
        if (type.Contains("SpikeTopLeft2"))
        {
            level6Objects.spikeAnimTopLeft2.Play();
            level6Objects.spikeTriggerTopLeft2.SetActive(false);
            level6Objects.spikeAnimTopLeft2.transform.GetChild(0).GetComponent<PolygonCollider2D>().enabled = true;

        }
        if (type.Contains("SpikeBottomLeft1"))
        {
            level6Objects.spikeAnimBottomLeft1.Play();
            level6Objects.spikeTriggerBottomLeft1.SetActive(false);
            level6Objects.spikeAnimBottomLeft1.transform.GetChild(0).GetComponent<PolygonCollider2D>().enabled = true;

        }
        if (type.Contains("SpikeBottomLeft2"))
        {
            level6Objects.spikeAnimBottomLeft2.Play();
            level6Objects.spikeTriggerBottomLeft2.SetActive(false);
            level6Objects.spikeAnimBottomLeft2.transform.GetChild(0).GetComponent<PolygonCollider2D>().enabled = true;

        }
        if (type.Contains("SpikeBottom1"))
        {
            level6Objects.spikeAnimBottom1.Play();
            level6Objects.spikeTriggerBottom1.SetActive(false);
            level6Objects.spikeAnimBottom1.transform.GetChild(0).GetComponent<PolygonCollider2D>().enabled = true;

        }
        if (type.Contains("SpikeBottom2"))
        {
            level6Objects.spikeAnimBottom2.Play();
            level6Objects.spikeTriggerBottom2.SetActive(false);
            level6Objects.spikeAnimBottom2.transform.GetChild(0).GetComponent<PolygonCollider2D>().enabled = true;

        }
        if (type.Contains("SpikeBottomRight1"))
        {
            level6Objects.spikeAnimBottomRight1.Play();
            level6Objects.spikeTriggerBottomRight1.SetActive(false);
            level6Objects.spikeAnimBottomRight1.transform.GetChild(0).GetComponent<PolygonCollider2D>().enabled = true;

        }
        if (type.Contains("SpikeTopRight1"))
        {
            level6Objects.spikeAnimTopRight1.Play();
            level6Objects.spikeTriggerTopRight1.SetActive(false);
            level6Objects.spikeAnimTopRight1.transform.GetChild(0).GetComponent<PolygonCollider2D>().enabled = true;

        }
        if (type.Contains("SpikeAfterTop"))
        {
            level6Objects.spikeAnimAfterTop.Play();
            level6Objects.spikeTriggerAfterTop.SetActive(false);
            level6Objects.spikeAnimAfterTop.transform.GetChild(0).GetComponent<PolygonCollider2D>().enabled = true;

        }
        if (type.Contains("SpikeBottom3"))
        {
            level6Objects.spikeAnimBottom3.Play();
            level6Objects.spikeTriggerBottom3.SetActive(false);
            level6Objects.spikeAnimBottom3.transform.GetChild(0).GetComponent<PolygonCollider2D>().enabled = true;

        }
        if (type.Contains("SpikeBottom4"))
        {
            level6Objects.spikeAnimBottom4.Play();
            level6Objects.spikeTriggerBottom4.SetActive(false);
            level6Objects.spikeAnimBottom4.transform.GetChild(0).GetComponent<PolygonCollider2D>().enabled = true;

        }
    }
    #endregion

    #region W1Level5Triggers
    /// <summary>
    /// Plays a named Animator state per button and retires that button's trigger. The state names
    /// differ only by suffix, so each Animator must contain the exact name given.
    /// </summary>
    public void HandleLevel5Animations(string type)
    {
        if (type.Contains("MainMenuButton"))
        {
            level5Objects.mainMenuButtonAnim.Play("ButtonCoolPress");
            level5Objects.mainMenuTrigger.SetActive(false);
        }
        if (type.Contains("RateButton"))
        {
            level5Objects.rateButtonAnim.Play("ButtonCoolPress 1");
            level5Objects.rateTrigger.SetActive(false);
        }
        if (type.Contains("CautionButton"))
        {
            level5Objects.cautionButtonAnim.Play("ButtonCoolPress 2");
            level5Objects.cautionTrigger.SetActive(false);
        }
    }
    #endregion

    #region W1Level4Triggers
    /// <summary>
    /// Runs the level 4 stages in order, gated by currentTriggersActivated. For example, if
    /// BallShowsUp fires while the counter is 0, it is ignored, and it can work later once
    /// StartMovingGround has made the counter 1.
    /// </summary>
    public void HandleLevel4Animations(string type)
    {
        if (type.Contains("StartMovingGround"))
        {
            if (level4Objects.currentTriggersActivated == 0)
            {
                level4Objects.movingGroundAnim.Play("Moving");
                level4Objects.currentTriggersActivated++;
                level4Objects.startMovingGroundTrigger.SetActive(false);
            }
        }

        if (type.Contains("BallShowsUp"))
        {
            if (level4Objects.currentTriggersActivated == 1)
            {
                level4Objects.ballAnim.Play("MovingBallLeft");
                level4Objects.currentTriggersActivated++;
                level4Objects.startShowingUpBallTrigger.SetActive(false);
            }
        }

        // Not gated by the counter, so the spike wall can show up whatever stage the level is in.
        if (type.Contains("SpikeWallShowsUp"))
        {
            level4Objects.fallingWallAnim.Play("SpikeShowsUp");
            level4Objects.spikeWallShowsUpTrigger.SetActive(false);
        }

        // Needs counter 2 and also needs the trigger to have been turned on by
        // TurnOnTriggerWhenBallReachedLeftEnd. Starts the ball moving right, drops the wall,
        // retires both triggers and moves the counter to 3.
        if (type.Contains("BallMoveTowardsRight"))
        {
            if (level4Objects.currentTriggersActivated == 2)
            {
                level4Objects.ballAnim.Play("MovingBalRight");
                level4Objects.fallingWallAnim.Play("FallingWall");
                level4Objects.currentTriggersActivated++;
                level4Objects.StartMovingBallTowardsRightTrigger.SetActive(false);
                level4Objects.spikeWallShowsUpTrigger.SetActive(false);
            }

        }

    }
    /// <summary>
    /// Public entry point that turns the final level 4 trigger on.
    /// </summary>
    public void TurnOnTriggerWhenBallReachedLeftEnd()
    {
        level4Objects.StartMovingBallTowardsRightTrigger.SetActive(true);
    }
    #endregion

    #region W1Level3Triggers
    /// <summary>
    /// StartRotatingBrick needs counter 0 and ShowBigSpikeWall needs counter 1, so the wall only
    /// appears after the brick has started rotating. ActivateSpikeLeft arms MoveSpikeFromLeft.
    /// </summary>
    public void HandleLevel3Animations(string type)
    {
        if (type.Contains("StartRotatingBrick"))
        {
            if (level3Objects.currentTriggersActivated == 0)
            {
                level3Objects.rotatingBrick.GetComponent<Target>().StartRotating(player);
                level3Objects.currentTriggersActivated += 1;
            }
        }
        if (type.Contains("ShowBigSpikeWall"))
        {
            if (level3Objects.currentTriggersActivated == 1)
            {
                level3Objects.floatingPlatformsAnim.Play("ComingIntoScene");
                // The floor clip starts 0.5 seconds after the platforms begin coming into the
                // scene.
                Invoke("WallFallAnim", 0.5f);
                level3Objects.currentTriggersActivated += 1;
            }
        }

        if (type.Contains("ActivateSpikeLeft"))
        {
            level3Objects.moveSpikeFromLeftTrigger.SetActive(true);
            level3Objects.activateSpikeLeftTrigger.SetActive(false);
        }

        if (type.Contains("MoveSpikeFromLeft"))
        {
            // Passes both the player's position at this moment and its Transform to the spike.
            // MoveSpikeFromLeft keeps its trigger active, so it can fire repeatedly.
            level3Objects.spikeLeft.MoveTowardsPlayer(player.position, player);
        }
    }

    /// <summary>
    /// Target of the Invoke above; switches the Animator to the falling floor state.
    /// </summary>
    void WallFallAnim()
    {
        level3Objects.floatingPlatformsAnim.Play("FallingSpikeFloor");
    }
    #endregion

    #region W1Level2Triggers
    /// <summary>
    /// The ceiling's BoxCollider2D turns on together with the fall; ResetAll turns it off.
    /// </summary>
    public void W1L2PlayCeilingFallAnim()
    {
        level2Objects.ceilingFallAnim.Play();
        level2Objects.ceilingBoxCollider.enabled = true;
    }
    /// <summary>
    /// Handles level 2 in the classic world. TakeOutTheSpikes arms StartFallingDown, and
    /// TakeOutSpikeFromGround schedules the slant tile one second later. MakeSpikeFollowPlayer sets
    /// the flag that Update acts on.
    /// </summary>
    public void HandleLevel2Animations(string type)
    {
        if (type.Contains("TakeOutTheSpikes"))
        {
            level2Objects.spikeBrick3Anim.Play();
            level2Objects.spikeBrick3Trigger.SetActive(false);
            level2Objects.bricksStartFallingTrigger.SetActive(true);
        }

        if (type.Contains("StartFallingDown"))
        {
            level2Objects.bricksStartFallingAnim.Play();
            level2Objects.bricksStartFallingTrigger.SetActive(false);
        }

        if (type.Contains("TakeOutSpikeFromGround"))
        {
            level2Objects.spikeFromGroundAnim.Play();
            level2Objects.spikeFromGroundTrigger.SetActive(false);
            Invoke("W1L2ChangeBaseTileToSlant", 1.0f);
        }

        if (type.Contains("MakeSpikeFollowPlayer"))
        {
            makeSpikeFollowPlayer = true;
            level2Objects.makeSpikeFollowPlayerTrigger.SetActive(false);
        }
    }
    /// <summary>
    /// Shows child 0 and hides child 1 of slantTileParent, the reverse of what ResetAll does.
    /// </summary>
    public void W1L2ChangeBaseTileToSlant()
    {
        level2Objects.slantTileParent.GetChild(0).gameObject.SetActive(true);
        level2Objects.slantTileParent.GetChild(1).gameObject.SetActive(false);
    }
    /// <summary>
    /// Shrinks the box's y scale by 0.25 per call while it is above 0, and forces x and z to 1.
    /// From scale 1 it goes 1, 0.75, 0.5, 0.25, 0, after which calls do nothing; these steps are
    /// exact in floating point, so four calls reach 0.
    /// </summary>
    public void W1L11DecrementScale()
    {
        if (w1Level11Objects.boxToScaleDown.transform.localScale.y>0)
        {
            w1Level11Objects.boxToScaleDown.transform.localScale = new Vector3(1f, w1Level11Objects.boxToScaleDown.transform.localScale.y - 0.25f, 1f);
        }
    }
    #endregion
    #endregion

    /// <summary>
    /// Moves the two spikes that follow the player. Both branches need the player to have been set.
    /// </summary>
    void Update()
    {
        // Level 2: while the game is running and the player's x is strictly between 2.2 and 3.49,
        // the spike's x snaps to the player's x. For example, at x 3.0 the spike moves to 3.0, and
        // at x 3.6 it stays where it was last placed.
        if (makeSpikeFollowPlayer && GameManager.instance.gameRunning)
        {
            if (player.transform.position.x > 2.2f)
            { 
                if (player.transform.position.x < 3.49f)
                {
                    level2Objects.spikeThatFollowsPlayer.transform.position = new Vector3(player.transform.position.x, level2Objects.spikeThatFollowsPlayer.transform.position.y, level2Objects.spikeThatFollowsPlayer.transform.position.z);
                }
            }
        }
        // Level 8 does not check gameRunning. It acts while the player's x is above -2.59 and at
        // most -1.89.
        if (level8MakeSpikeFollowPlayer)
        {
            if (player.transform.position.x <= -1.89f)
            {
                if (player.transform.position.x > -2.59)
                {
                    // MoveTowards limits the move to 2 units per second along x, so the spike
                    // trails the player instead of snapping to it; at 60 frames per second that is
                    // about 0.033 units per frame.
                    level8Objects.spikeThatFollowsPlayer.transform.position = Vector3.MoveTowards(level8Objects.spikeThatFollowsPlayer.transform.position, new Vector3(player.transform.position.x, level8Objects.spikeThatFollowsPlayer.transform.position.y, level8Objects.spikeThatFollowsPlayer.transform.position.z), 2 * Time.deltaTime);
                }
            }
        }   
    }
}

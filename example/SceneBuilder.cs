/*
 * Builds the whole scene in code when Build is called. It makes the camera and manager objects
 * first, then an inactive Prefabs root of templates, the canvas panels, both world roots with
 * their levels, the scripted level objects, six characters and GameManager last, and finally runs
 * Fill. Objects named by an AnimationTriggerManager field path such as "level3Objects.spikeLeft"
 * are made by Place under the level that classicGroups or newWorldGroups assigns to the group,
 * then stored with Set, which writes back through struct copies. The static classic, newWorld and
 * prefabs roots are shared by the helpers and must be set before those helpers run. Fill repeats
 * its passes until one finds no script it has not yet filled.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the game's one scene in code, as the editor's scene file would: camera, managers, UI,
/// both worlds, the characters and the prefab templates. Explicit code gives what a reflective
/// filler cannot know (components asked for by GetComponent, children asked for by GetChild or
/// Find, numbers set in the inspector); the filler then gives every unset field a placeholder
/// named by its path.
/// </summary>
public static class SceneBuilder
{
    /// <summary>
    /// Levels per world. Levels are zero-based children of their world root, so the last classic
    /// level is child 15 and the last new-world level is child 23.
    /// </summary>
    public const int ClassicLevels = 16;
    public const int NewWorldLevels = 24;

    /// <summary>
    /// Assigned during Build and read by every helper that parents objects to a level or looks one
    /// up; they are null before Build runs.
    /// </summary>
    static Transform classic, newWorld, prefabs;

    /// <summary>Which level the placeholders of each AnimationTriggerManager group belong to.</summary>
    static readonly Dictionary<string, int> classicGroups = new Dictionary<string, int>
    {
        { "level2Objects", 1 }, { "level3Objects", 2 }, { "level4Objects", 3 }, { "w1Level5Objects", 4 },
        { "level6NewObjects", 5 }, { "level7NewObjects", 6 }, { "w1Level8Objects", 7 }, { "w1Level9Objects", 8 },
        { "w1Level10Objects", 9 }, { "w1Level11Objects", 10 }, { "w1Level12Objects", 11 }, { "w1Level13Objects", 12 },
        { "w1Level14Objects", 13 }, { "w1Level15Objects", 14 }, { "w1LevelEndObjects", 15 },
    };
    /// <summary>
    /// Maps each group to a zero-based child of the new world root, as classicGroups does for the
    /// classic root: w2Level12Objects maps to 11, which is NewWorldLevel12. A group found in
    /// neither map puts its objects at the scene root.
    /// </summary>
    static readonly Dictionary<string, int> newWorldGroups = new Dictionary<string, int>
    {
        { "level6Objects", 1 }, { "level8Objects", 3 }, { "level10Objects", 4 }, { "level9Objects", 5 },
        { "w2Level7Objects", 6 }, { "w2Level8Objects", 7 }, { "w2Level9Objects", 8 }, { "w2Level10Objects", 9 },
        { "w2Level12Objects", 11 }, { "w2Level13Objects", 12 }, { "w2Level14Objects", 13 }, { "w2Level15Objects", 14 },
        { "w2Level16Objects", 15 }, { "w2Level17Objects", 16 }, { "w2Level18Objects", 17 }, { "w2Level19Objects", 18 },
        { "w2Level20Objects", 19 }, { "w2Level21Objects", 20 }, { "level5Objects", 23 },
    };

    /// <summary>Trap objects whose code moves or switches their child 0.</summary>
    static readonly string[] withSpikeChild =
    {
        "level2Objects.spikeBrick3Anim", "level7NewObjects.spikeTopLast", "level9Objects.spikeFromGround",
        "level9Objects.spikeLeftToRight", "level10Objects.topSpike", "w1Level10Objects.spikeDown",
        "w1LevelEndObjects.spikeRateAnim", "w1LevelEndObjects.spikeMainMenuAnim", "w2Level7Objects.spikeFromLeft",
        "w2Level7Objects.spikeFromBottom", "w2Level8Objects.spikeFromRightSide", "w2Level9Objects.spikeLeftAnim",
        "w2Level9Objects.spikeTopAnim", "w2Level12Objects.spike1Anim", "w2Level12Objects.spike2Anim",
        "w2Level12Objects.spike3Anim", "w2Level15Objects.spikeFromRightAnim", "w2Level17Objects.spikeAbove1Anim",
        "w2Level17Objects.spikeAbove2Anim", "w2Level17Objects.spikeAbove3Anim", "w2Level17Objects.spikeAbove4Anim",
        "w2Level18Objects.spikeRightAnim", "level6Objects.spikeAnimTopLeft1", "level6Objects.spikeAnimTopLeft2",
        "level6Objects.spikeAnimBottomLeft1", "level6Objects.spikeAnimBottomLeft2", "level6Objects.spikeAnimBottom1",
        "level6Objects.spikeAnimBottom2", "level6Objects.spikeAnimBottom3", "level6Objects.spikeAnimBottom4",
        "level6Objects.spikeAnimTopRight1", "level6Objects.spikeAnimBottomRight1", "level6Objects.spikeAnimAfterTop",
    };

    public static void Build()
    {
        // The camera, then the managers, so that they wake before GameManager, which is made last.
        GameObject cam = Obj("MainCamera", null, typeof(Camera));
        // Tagged MainCamera, the tag Unity uses to find Camera.main.
        cam.tag = "MainCamera";
        // Ten units back on z, in front of the sprites at z 0.
        cam.transform.position = new Vector3(0, 0, -10f);
        // CameraShake is given its own object's transform to move.
        cam.AddComponent<CameraShake>().camTransform = cam.transform;
        cam.AddComponent<FPSDisplay>();

        // Kept for the canvas wiring in BuildCanvasAndWorld, as are lives, share and atm below.
        UIManager ui = Obj("UIManager", null).AddComponent<UIManager>();
        Obj("SoundManager", null).AddComponent<SoundManager>();
        Obj("UnityAnalyticsManager", null).AddComponent<UnityAnalyticsManager>();
        LivesManager lives = Obj("LivesManager", null).AddComponent<LivesManager>();
        Obj("LevelManager", null).AddComponent<LevelManager>();
        Obj("GameStatsScript", null).AddComponent<GameStatsScript>();
        Obj("MainAdManager", null).AddComponent<MainAdManager>();
        Obj("HeyzapTest", null).AddComponent<HeyzapTest>();
        Obj("GoogleMobileAdsManager", null).AddComponent<GoogleMobileAdsManager>();
        NativeShare share = Obj("NativeShare", null).AddComponent<NativeShare>();
        // The AnimationTriggerManager whose path fields Place, Get and Set read and write. It has
        // to exist before any level object is placed.
        AnimationTriggerManager atm = Obj("AnimationTriggerManager", null).AddComponent<AnimationTriggerManager>();

        // Templates live under this inactive root, so they are not active in the hierarchy and
        // Host.FindActive passes over them.
        prefabs = Obj("Prefabs", null).transform;
        prefabs.gameObject.SetActive(false);
        // Each template gets its own tag: the ball template is an Obstacle trigger, while the bomb
        // keeps Untagged.
        GameObject pongBall = Prefab("PongBall", "PongBall", typeof(Rigidbody2D), typeof(BoxCollider2D), typeof(SpriteRenderer), typeof(PongBallScript));
        GameObject bomb = Prefab("Bomb", "Untagged", typeof(BoxCollider2D), typeof(SpriteRenderer), typeof(BombScript));
        bomb.GetComponent<BoxCollider2D>().isTrigger = true;
        bomb.GetComponent<BombScript>().moveDownSpeed = 2f;
        GameObject explosion = Prefab("Explosion", "BombExplosion", typeof(BoxCollider2D));
        explosion.GetComponent<BoxCollider2D>().isTrigger = true;
        GameObject ball = Prefab("Ball", "Obstacle", typeof(Animation), typeof(Rigidbody2D), typeof(BoxCollider2D));
        ball.GetComponent<BoxCollider2D>().isTrigger = true;

        // Fill runs last, so only the fields that explicit code left empty get placeholders.
        BuildCanvasAndWorld(ui, lives, share, atm, pongBall, bomb, explosion, ball);
        Fill();
    }

    static void BuildCanvasAndWorld(UIManager ui, LivesManager lives, NativeShare share, AnimationTriggerManager atm,
        GameObject pongBall, GameObject bomb, GameObject explosion, GameObject ball)
    {
        // The canvas and its panels.
        GameObject canvas = Obj("Canvas", null, typeof(RectTransform), typeof(Canvas));
        // The panels are direct children of Canvas, which is what Host.Show lists as screens while
        // they are active. ContinueButton sits inside GameOver, so it is not one of them.
        ui.mainMenuScreen = Obj("MainMenu", canvas.transform, typeof(RectTransform));
        ui.gameplayScreen = Obj("Gameplay", canvas.transform, typeof(RectTransform));
        GameObject gameOver = Obj("GameOver", canvas.transform, typeof(RectTransform));
        ui.gameOverScreen = gameOver.AddComponent<GameOverScreen>();
        GameObject continueButton = Obj("ContinueButton", gameOver.transform, typeof(RectTransform), typeof(Button));
        ui.loadingScreen = Obj("Loading", canvas.transform, typeof(RectTransform));
        ui.commercialBreakPanel = Obj("CommercialBreak", canvas.transform, typeof(RectTransform));
        ui.infoPopupUnlockCharacters = Obj("InfoPopupUnlockCharacters", canvas.transform, typeof(RectTransform));
        ui.pausePanel = Obj("Pause", canvas.transform, typeof(RectTransform));
        // The panel carries its own Text, and genericMessageText is that same component.
        ui.genericMessagePanel = Obj("GenericMessage", canvas.transform, typeof(RectTransform), typeof(Text));
        ui.genericMessageText = ui.genericMessagePanel.GetComponent<Text>();
        ui.levelOfPlayerText = Obj("LevelOfPlayerText", ui.mainMenuScreen.transform, typeof(RectTransform), typeof(Text)).GetComponent<Text>();
        ui.totalExperienceText = Obj("TotalExperienceText", ui.mainMenuScreen.transform, typeof(RectTransform), typeof(Text)).GetComponent<Text>();
        ui.bestStageText = Obj("BestStageText", ui.mainMenuScreen.transform, typeof(RectTransform), typeof(Text)).GetComponent<Text>();
        Text levelNumberText = Obj("LevelNumberText", ui.gameplayScreen.transform, typeof(RectTransform), typeof(Text)).GetComponent<Text>();

        GameObject hiaPopUp = Obj("HIAPopUp", canvas.transform, typeof(RectTransform));
        // The popup starts inactive, and its script is handed the popup object itself.
        hiaPopUp.SetActive(false);
        ui.hiaPromoScript = hiaPopUp.AddComponent<HIAPromoScript>();
        ui.hiaPromoScript.HIAPopUp = hiaPopUp;
        ui.hiaPromoScript.goToStoreButton = Obj("GoToStoreButton", hiaPopUp.transform, typeof(RectTransform), typeof(Button), typeof(Animator));

        // Six entries laid out as CharacterSelection expects: child 3 the select button with its
        // text, child 4 the lock cover. 0 to 2 are free.
        CharacterSelection selection = Obj("CharacterSelection", ui.mainMenuScreen.transform, typeof(RectTransform)).AddComponent<CharacterSelection>();
        // Six entries, built by the loop below in the same order as the array.
        selection.characterUIObject = new GameObject[6];
        for (int i = 0; i < 6; i++)
        {
            // Children are made in order, so Name is child 0, Picture 1, Price 2, SelectButton 3
            // (with its Text child) and Lock 4.
            GameObject entry = Obj("CharacterEntry" + i, selection.transform, typeof(RectTransform));
            Obj("Name", entry.transform, typeof(RectTransform), typeof(Text));
            Obj("Picture", entry.transform, typeof(RectTransform), typeof(Image));
            Obj("Price", entry.transform, typeof(RectTransform), typeof(Text));
            GameObject select = Obj("SelectButton", entry.transform, typeof(RectTransform), typeof(Button), typeof(CanvasGroup));
            // Entries 0 to 2 can be selected, while entries 3 to 5 show an active Lock.
            select.GetComponent<Button>().interactable = i < 3;
            Obj("Text", select.transform, typeof(RectTransform), typeof(Text));
            Obj("Lock", entry.transform, typeof(RectTransform), typeof(Button)).SetActive(i >= 3);
            selection.characterUIObject[i] = entry;
        }

        // Test-mode buttons, each with the level it plays.
        GameObject testLevels = Obj("TestLevels", ui.mainMenuScreen.transform, typeof(RectTransform));
        // Level numbers are zero-based: 5 is ClassicLevel6, 9 is ClassicLevel10 and 21 is
        // NewWorldLevel22, matching the button names.
        TestButton(testLevels.transform, "TestClassicLevel6", GameManager.World.classic, 5, PlayerManager.CurrentControls.underWater);
        TestButton(testLevels.transform, "TestClassicLevel10", GameManager.World.classic, 9, PlayerManager.CurrentControls.submarine);
        TestButton(testLevels.transform, "TestNewWorldLevel22", GameManager.World.newWorld, 21, PlayerManager.CurrentControls.wings);

        // liveBarParent10 gets a bar of 15 Life icons and livesBarParent20 one of 30.
        lives.liveBarParent10 = Icons("LivesBar15", ui.gameplayScreen.transform, 15);
        lives.livesBarParent20 = Icons("LivesBar30", ui.gameplayScreen.transform, 30);

        GameObject oxygenBar = Obj("OxygenBar", canvas.transform, typeof(RectTransform), typeof(Image));
        // The oxygen bar is an anchor marked as a health bar, 0.6 units above what it follows.
        // That target is the player, set once GameManager exists.
        UIAnchor oxygenAnchor = oxygenBar.AddComponent<UIAnchor>();
        oxygenAnchor.isHealthBar = true;
        oxygenAnchor.localOffset = new Vector3(0, 0.6f, 0);
        GameObject arrow = Obj("UIArrow", canvas.transform, typeof(RectTransform), typeof(Image));
        UIAnchor arrowAnchor = arrow.AddComponent<UIAnchor>();
        arrowAnchor.screenOffsetLeft = new Vector3(-0.5f, 0, 0);
        arrowAnchor.screenOffsetRight = new Vector3(0.5f, 0, 0);
        arrow.SetActive(false);
        // The arrow is offset half a unit to either side and starts hidden. It is stored in the
        // w2Level8Objects group by Set rather than Place, since it belongs to the canvas and not
        // to a level.
        Set(atm, "w2Level8Objects.UIArrow", arrow);

        // The worlds: child 0 of every level is its spawn point, with ground under it, walls at
        // both ends and a finish.
        classic = Obj("ClassicWorld", null).transform;
        newWorld = Obj("NewWorld", null).transform;
        // Only ClassicLevel1 starts active, and every classic level except the sixteenth gets a
        // finish.
        for (int i = 0; i < ClassicLevels; i++)
            Level(classic, "ClassicLevel" + (i + 1), i == 0, i < ClassicLevels - 1);
        // New-world levels all start inactive, and all except the twenty-fourth get a finish; the
        // world root is then switched off as well.
        for (int i = 0; i < NewWorldLevels; i++)
            Level(newWorld, "NewWorldLevel" + (i + 1), false, i < NewWorldLevels - 1);
        newWorld.gameObject.SetActive(false);

        Transform characters = Obj("Characters", null).transform;
        characters.gameObject.AddComponent<DebugPos>();
        // Parents that DropBombs places bombs and explosions under.
        Transform bombs = Obj("Bombs", null).transform;
        Transform explosions = Obj("Explosions", null).transform;

        // Level objects come first because the characters read w1Level5Objects.pongPlatform and
        // pongBallsParent through Get. Until Place has set those fields they are unset, and the
        // character set-up cannot continue.
        LevelObjects(atm, characters, pongBall, ball);
        GameManager gmScene = BuildCharactersAndManager(characters, atm, pongBall, bomb, explosion, bombs, explosions);
        // The canvas pieces are handed to GameManager only now, because it is created inside
        // BuildCharactersAndManager.
        gmScene.canvas = canvas;
        gmScene.continueButton = continueButton;
        gmScene.levelNumberText = levelNumberText;
        gmScene.oxygenBarImage = oxygenAnchor;
        // Both anchors follow gm.player, which is Character1.
        oxygenAnchor.objectToFollow = arrowAnchor.objectToFollow = gmScene.player;
        // Hidden only after its anchor is fully set up.
        oxygenBar.SetActive(false);
        share.characterForSharing = Obj("CharacterForSharing", null, typeof(SpriteRenderer));
        share.characterForSharing.SetActive(false);
    }

    static GameManager BuildCharactersAndManager(Transform characters, AnimationTriggerManager atm, GameObject pongBall,
        GameObject bomb, GameObject explosion, Transform bombs, Transform explosions)
    {
        // Set by LevelObjects; Get would give null if it were unset or destroyed.
        GameObject pongPlatform = (GameObject)Get(atm, "w1Level5Objects.pongPlatform");
        Transform[] chars = new Transform[6];
        // Six characters, Character1 to Character6, all set up alike under Characters.
        for (int i = 0; i < 6; i++)
        {
            GameObject go = Obj("Character" + (i + 1), characters);
            go.tag = "Player";
            go.layer = LayerMask.NameToLayer("Player");
            go.transform.localScale = new Vector3(0.7f, 0.7f, 1);
            go.AddComponent<Rigidbody2D>().gravityScale = 1.4f;
            // This first box, 0.5 by 0.9, is not handed to PlayerManager; the next three become
            // its normal, crouch and swim colliders. Host.Touch uses the first enabled collider,
            // which is this box for as long as it stays enabled.
            go.AddComponent<BoxCollider2D>().size = new Vector2(0.5f, 0.9f);
            BoxCollider2D normal = go.AddComponent<BoxCollider2D>();
            BoxCollider2D crouch = go.AddComponent<BoxCollider2D>();
            BoxCollider2D swim = go.AddComponent<BoxCollider2D>();
            PolygonCollider2D right = go.AddComponent<PolygonCollider2D>();
            PolygonCollider2D left = go.AddComponent<PolygonCollider2D>();
            // A small downward constant force of 0.4 that starts disabled.
            ConstantForce2D force = go.AddComponent<ConstantForce2D>();
            force.force = new Vector2(0, -0.4f);
            force.enabled = false;
            Animator animator = go.AddComponent<Animator>();

            // Children are made in this order, so their indices are BombDropPos 0, GroundCheck 1,
            // GroundCheckLeft 2, SubmarineImage 3, GroundCheckRight 4 and Body 5.
            Transform bombDrop = Obj("BombDropPos", go.transform).transform;
            bombDrop.localPosition = new Vector3(0, -0.5f, 0);
            // The ground checks sit 0.35 below the centre, with the side ones 0.25 out to each
            // side.
            Transform groundCheck = Obj("GroundCheck", go.transform).transform;
            groundCheck.localPosition = new Vector3(0, -0.35f, 0);
            Transform groundLeft = Obj("GroundCheckLeft", go.transform).transform;
            groundLeft.localPosition = new Vector3(-0.25f, -0.35f, 0);
            GameObject submarine = Obj("SubmarineImage", go.transform, typeof(SpriteRenderer));
            submarine.SetActive(false);
            Transform groundRight = Obj("GroundCheckRight", go.transform).transform;
            groundRight.localPosition = new Vector3(0.25f, -0.35f, 0);
            GameObject body = Obj("Body", go.transform, typeof(SpriteRenderer));
            body.AddComponent<RendererSortingLayer>().SortLayer = 5;

            PlayerManager pm = go.AddComponent<PlayerManager>();
            pm.jumpForce = 4.5f;
            pm.jumpTime = 0.35f;
            // Only the Ground layer counts as ground, the same layer Box gives to level floors and
            // walls.
            pm.whatIsGround = LayerMask.GetMask("Ground");
            pm.groundCheck = groundCheck;
            pm.groundCheckLeft = groundLeft;
            pm.groundCheckRight = groundRight;
            pm.distLeftRightRay = 0.3f;
            pm.distToDetectGround = 0.1f;
            pm.maxTimeToJumpAfterGrounded = 0.1f;
            pm.maxMoveSpeed = 2.2f;
            pm.playerAnimator = animator;
            pm.playerSprite = body.GetComponent<SpriteRenderer>();
            pm.normalBoxCollider = normal;
            pm.crouchBoxCollider = crouch;
            pm.swimmingBoxCollider = swim;
            pm.rightPollygonCollider = right;
            pm.leftPollygonCollider = left;
            pm.submarineImage = submarine;
            pm.allBodyParts = new[] { body };
            pm.realParent = characters;
            pm.pongPlatform = pongPlatform;
            // The PongManager comes from the platform that LevelObjects built, and pong balls are
            // parented under pongBallsParent.
            pm.pongPlatformManager = pongPlatform.GetComponent<PongManager>();
            pm.pongBallParent = ((GameObject)Get(atm, "w1Level5Objects.pongBallsParent")).transform;
            pm.ballPrefab = pongBall;
            pm.ballForceX = 1f;
            pm.ballForceY = 3f;
            pm.maxDashTime = 0.3f;
            pm.upSpeedSubmarine = 1.5f;
            pm.underWaterForceY = 1.2f;
            pm.underWaterCrouchForceY = -1.5f;
            pm.constantForceJump = 0.5f;
            pm.constantForceModifyTime = 0.3f;
            pm.gravityModifier = 0.3f;
            pm.minGravitySwimming = 0.6f;
            pm.crouchGravityModifer = 0.5f;

            JumpModifier jump = go.AddComponent<JumpModifier>();
            jump.fallMultiplier = 2.5f;
            jump.jumpModifier = 2f;
            jump.playerManager = pm;
            go.AddComponent<UnderwaterJumpModifier>();
            // Oxygen drains at 0.1, and oxygenLeft is the value Host.Show prints.
            go.AddComponent<PlayerOxygenBar>().depletionSpeed = 0.1f;
            DropBombs drop = go.AddComponent<DropBombs>();
            drop.bombPrefab = bomb;
            drop.bombParent = bombs;
            drop.bombDropPos = bombDrop;
            drop.explosionPrefab = explosion;
            drop.explosionParent = explosions;
            chars[i] = go.transform;
        }

        PlayerManager first = chars[0].GetComponent<PlayerManager>();

        // GameManager is made after every character, as the comment at the top of Build requires,
        // and it starts in the classic world with Character1 as the player.
        GameManager gm = Obj("GameManager", null).AddComponent<GameManager>();
        gm.classicWorldParent = classic;
        gm.newWorldParent = newWorld;
        gm.allLevels = classic;
        gm.player = chars[0];
        gm.playerManager = first;
        gm.character1 = chars[0];
        gm.character2 = chars[1];
        gm.character3 = chars[2];
        gm.character4 = chars[3];
        gm.character5 = chars[4];
        gm.character6 = chars[5];
        gm.canPlay10LivesMode = true;

        // The final level: its top bricks, the end text and the end buttons.
        Transform end = newWorld.GetChild(NewWorldLevels - 1);
        // The top bricks sit in NewWorldLevel24, the last level, which has no finish.
        gm.lastLevelTopBricksParent = Obj("TopBricks", end).transform;
        // Twelve static bricks at height 3, spaced 0.8 apart from x -4.5, so brick 12 is at -4.5 +
        // 11 × 0.8 = 4.3.
        for (int i = 0; i < 12; i++)
        {
            GameObject brick = Obj("TopBrick" + (i + 1), gm.lastLevelTopBricksParent, typeof(Rigidbody2D), typeof(BoxCollider2D), typeof(SpriteRenderer));
            brick.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Static;
            brick.transform.localPosition = new Vector3(-4.5f + i * 0.8f, 3f, 0);
        }
        gm.UsedBricksParent = Obj("UsedBricks", end).transform;
        gm.endText = Obj("EndText", end, typeof(TextMesh)).GetComponent<TextMesh>();
        // The newline stays in the text; Host.Show prints it as \n.
        gm.endText.text = "Congratulations!\nYou reached the end.";
        GameObject endButtons = Obj("EndButtons", end, typeof(BoxCollider2D));
        // The end buttons script is given its own object's collider.
        endButtons.AddComponent<EndButtonsManager>().boxCollider2D = endButtons.GetComponent<BoxCollider2D>();
        return gm;
    }

    /// <summary>The scripted parts of the levels, with what their code asks of them.</summary>
    static void LevelObjects(AnimationTriggerManager atm, Transform characters, GameObject pongBall, GameObject ball)
    {
        // Each trap is a freshly made object, so the Spike made here is its child 0.
        foreach (string path in withSpikeChild)
        {
            GameObject trap = Place(atm, path);
            Obj("Spike", trap.transform, typeof(PolygonCollider2D), typeof(SpriteRenderer));
        }
        // This spike sits one level further down, under a Holder child.
        Transform follow = Place(atm, "level2Objects.spikeThatFollowsPlayer").transform;
        Obj("Spike", Obj("Holder", follow).transform);
        // SlantTile is child 0 and starts hidden; BaseTile is child 1.
        Transform slant = Place(atm, "level2Objects.slantTileParent").transform;
        Obj("SlantTile", slant).SetActive(false);
        Obj("BaseTile", slant);

        Target target = Place(atm, "level3Objects.rotatingBrick").AddComponent<Target>();
        // The start position and the current local position are the same point, 1.5 above the
        // level origin.
        target.transform.localPosition = target.startPos = new Vector3(0, 1.5f, 0);
        target.moveSpeed = 3f;
        target.rotateSpeed = 360f;
        // GetComponent finds MoveObjectTowardsPosition because that is the field's type, so Place
        // already added it. Hazard makes the box a trigger tagged Obstacle.
        MoveObjectTowardsPosition spikeLeft = Hazard(Place(atm, "level3Objects.spikeLeft", typeof(BoxCollider2D)), "Obstacle").GetComponent<MoveObjectTowardsPosition>();
        spikeLeft.speed = 2f;
        spikeLeft.transform.localPosition = new Vector3(-3.852f, 0.388f, 0f);
        Transform wall = Place(atm, "level4Objects.fallingWallAnim").transform;
        for (int i = 0; i < 6; i++)
            Obj("WallPiece" + (i + 1), wall, typeof(BoxCollider2D));
        Place(atm, "level4Objects.ballAnim").AddComponent<ObstacleObjectTriggersScript>();

        // The pong level: platform with its ball spawn, joystick, bricks for the balls.
        GameObject platform = Place(atm, "w1Level5Objects.pongPlatform");
        // This is the PongManager that each character's pongPlatformManager points at.
        platform.AddComponent<PongManager>();
        Obj("BallSpawn", platform.transform).transform.localPosition = new Vector3(0, 0.3f, 0);
        GameObject joystick = Place(atm, "w1Level5Objects.pongJoyStick");
        joystick.tag = "PongJoystick";
        joystick.AddComponent<PolygonCollider2D>().isTrigger = true;
        Place(atm, "w1Level5Objects.pongBallsParent");
        // Three bricks in ClassicLevel5, the level of w1Level5Objects, at x -1, 0 and 1 and height
        // 2.5.
        for (int i = 0; i < 3; i++)
            Obj("PongBrick" + (i + 1), classic.GetChild(4), typeof(BoxCollider2D), typeof(SpriteRenderer)).transform.localPosition = new Vector3(-1f + i, 2.5f, 0);

        Place(atm, "w1Level5Objects.redLaser", typeof(BoxCollider2D));
        Place(atm, "level6NewObjects.waterVerticalFollow").AddComponent<WaterVerticalFollow>().speed = 1f;
        // The water top goes to ClassicLevel6, the level of level6NewObjects.
        WaterTopAnimation waterTop = Obj("WaterTop", classic.GetChild(5)).AddComponent<WaterTopAnimation>();
        waterTop.moveSpeed = 0.5f;
        waterTop.endX = 1f;
        // The wall's collider starts switched off.
        Place(atm, "level7NewObjects.sideWallFallAnim").AddComponent<BoxCollider2D>().enabled = false;
        // The cannon sits in ClassicLevel7 (child 6). Its fire point and both bounds are at x -4.5
        // and its rightmost point at x 4.5; the upper bound is at y 2, the fire point and lower
        // bound at y -0.3.
        CannonScript cannon = Place(atm, "level7NewObjects.cannon").AddComponent<CannonScript>();
        cannon.transform.localPosition = new Vector3(-4.5f, 0, 0);
        cannon.bulletFirePos = Obj("BulletFirePos", classic.GetChild(6)).transform;
        cannon.bulletFirePos.localPosition = new Vector3(-4.5f, -0.3f, 0);
        cannon.upMax = Obj("CannonUpMax", classic.GetChild(6)).transform;
        cannon.upMax.localPosition = new Vector3(-4.5f, 2f, 0);
        cannon.downMin = Obj("CannonDownMin", classic.GetChild(6)).transform;
        cannon.downMin.localPosition = new Vector3(-4.5f, -0.3f, 0);
        cannon.rightMostPos = Obj("CannonRightMost", classic.GetChild(6)).transform;
        cannon.rightMostPos.localPosition = new Vector3(4.5f, 0, 0);
        // The bullet template is an Obstacle trigger with a kinematic body, kept under Prefabs.
        cannon.bulletToFire = Prefab("CannonBullet", "Obstacle", typeof(Rigidbody2D), typeof(BoxCollider2D), typeof(CannonBulletScript));
        cannon.bulletToFire.GetComponent<BoxCollider2D>().isTrigger = true;
        cannon.bulletToFire.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Kinematic;
        CannonBulletScript bullet = cannon.bulletToFire.GetComponent<CannonBulletScript>();
        bullet.bulletUpMoveSpeed = 2f;
        bullet.bulletMoveRightSpeed = 3f;
        bullet.deathRotateSpeed = 300f;
        // The bullet carries a Spikes child that is itself an Obstacle trigger.
        GameObject spikes = Hazard(Obj("Spikes", cannon.bulletToFire.transform, typeof(Animation), typeof(BoxCollider2D)), "Obstacle");
        spikes.AddComponent<TellDadToFall>();

        // RotateWhenNotGrounded is the field's type, so Place has already added it.
        Place(atm, "level8Objects.platformThatRotates").GetComponent<RotateWhenNotGrounded>().rotateSpeed = 45f;
        Place(atm, "level8Objects.brickSpikeFall");
        AnimateExtraLongSpike longSpike = Hazard(Place(atm, "level9Objects.extraLongSpike", typeof(BoxCollider2D)), "Obstacle").AddComponent<AnimateExtraLongSpike>();
        longSpike.moveSpeedLeft = 3f;
        longSpike.moveSpeedRight = 1.5f;
        // Set in world position, not local, unlike most placed objects.
        longSpike.transform.position = new Vector3(-0.723f, 0.8836533f, 0f);

        GameObject rotating = Place(atm, "level10Objects.rotatingBrick", typeof(SpriteRenderer));
        GameObject still = Place(atm, "level10Objects.stillBrick", typeof(SpriteRenderer));
        // The rotating brick starts 0.5 above the still brick it turns around.
        rotating.transform.localPosition = new Vector3(1f, 1f, 0);
        still.transform.localPosition = new Vector3(1f, 0.5f, 0);
        rotating.AddComponent<RotateBlockAroundBrick>().brick = still.transform;
        // The pressing button goes to NewWorldLevel5 (child 4), the level of level10Objects.
        PressingButton("PressingButton", newWorld.GetChild(4));

        // Tagged SpikeBall rather than Obstacle.
        SpikeBallMoveTowardsPlayer spikeBall = Hazard(Place(atm, "w1Level8Objects.spikeBallMoveAnim", typeof(BoxCollider2D)), "SpikeBall").AddComponent<SpikeBallMoveTowardsPlayer>();
        spikeBall.transform.position = new Vector3(-1.122f, -0.528f, 0f);
        spikeBall.speed = 1.5f;
        spikeBall.rotateSpeed = 360f;
        GameObject submarine = Place(atm, "w1Level8Objects.submarineEmpty", typeof(BoxCollider2D));
        // The empty submarine is a trigger tagged Submarine.
        submarine.tag = "Submarine";
        submarine.GetComponent<BoxCollider2D>().isTrigger = true;
        Place(atm, "w1Level9Objects.scrollCameraObject", typeof(BoxCollider2D)).GetComponent<ScrollCameraAndCollider>().scrollSpeed = 0.5f;

        // The breaking tiles are the objects that the level's reset turns back on.
        foreach (string tile in new[] { "bricksThatBreakParent", "bricksThatBreakParent1" })
            Place(atm, "w1Level10Objects." + tile, typeof(BoxCollider2D)).AddComponent<BreakTiles>();

        W1Level11(atm);
        // The platform starts at x -1 and its points are (-1, 2) and (2, 2); normalParent is the
        // Characters object.
        W1L13PlatMove plat = Place(atm, "w1Level13Objects.w1L13PlatMove", typeof(BoxCollider2D)).GetComponent<W1L13PlatMove>();
        plat.transform.localPosition = plat.startPos = new Vector3(-1f, 0, 0);
        plat.pointsL13 = new[] { new Vector3(-1f, 2f, 0), new Vector3(2f, 2f, 0) };
        plat.moveSpeed = 1.5f;
        plat.normalParent = characters.gameObject;

        W1L15WhiteTriggerManager white = Place(atm, "w1Level15Objects.whiteTriggerManager").GetComponent<W1L15WhiteTriggerManager>();
        // Eight trigger children named 1 to 8, each with its own W1L15WhiteTriggerManager, the
        // same script type as their parent.
        for (int i = 1; i <= 8; i++)
        {
            GameObject trigger = Obj(i.ToString(), white.transform, typeof(BoxCollider2D));
            trigger.GetComponent<BoxCollider2D>().isTrigger = true;
            trigger.AddComponent<W1L15WhiteTriggerManager>();
        }

        // A brick in ClassicLevel3 whose sprite starts hidden, carrying ShowSpriteOnPlayer.
        GameObject showSprite = Obj("HiddenBrick", classic.GetChild(2), typeof(BoxCollider2D), typeof(SpriteRenderer));
        showSprite.GetComponent<SpriteRenderer>().enabled = false;
        showSprite.AddComponent<ShowSpriteOnPlayer>();
        // A BrickFollowPlayer object in ClassicLevel2.
        Obj("BrickFollowPlayer", classic.GetChild(1)).AddComponent<BrickFollowPlayer>();

        NewWorldObjects(atm, characters, ball);
    }

    static void W1Level11(AnimationTriggerManager atm)
    {
        // ClassicLevel11 (child 10), the level of w1Level11Objects.
        Transform level = classic.GetChild(10);
        SpriteRenderer[] half = new SpriteRenderer[3];
        for (int i = 0; i < 3; i++)
            half[i] = Obj("IceBrick" + (i + 1), level, typeof(SpriteRenderer)).GetComponent<SpriteRenderer>();
        // Arrays are stored with Set, because Place handles only single objects.
        Set(atm, "w1Level11Objects.bricksToHalfAlpha", half);
        MoveStarParticle[] stars = new MoveStarParticle[2];
        for (int i = 0; i < 2; i++)
        {
            GameObject brick = Obj("BrickWithStars" + (i + 1), level, typeof(BoxCollider2D));
            for (int k = 0; k < 4; k++)
                Obj("Point" + (k + 1), brick.transform).transform.localPosition = new Vector3(k % 2 * 0.5f, k / 2 * 0.5f, 0);
            stars[i] = brick.AddComponent<MoveStarParticle>();
            // Each brick gets its own StarParticle object in the level, not under the brick.
            stars[i].starParticle = Obj("StarParticle", level).transform;
            stars[i].moveSpeed = 1f;
            stars[i].iceBlocks = true;
        }
        Set(atm, "w1Level11Objects.allBricksWithStars", stars);
    }

    static void NewWorldObjects(AnimationTriggerManager atm, Transform characters, GameObject ball)
    {
        Place(atm, "w2Level8Objects.wallFallAnim").AddComponent<FallDone>();
        GameObject brickWithButton = Place(atm, "w2Level8Objects.brickWithButtonAnim");
        // The button made next is a child of this brick, so it keeps its place on the brick.
        brickWithButton.transform.localPosition = new Vector3(2.04f, 1.057f, 0f);
        PressingButton("PressingButtonW2L10", brickWithButton.transform);

        Place(atm, "w2Level12Objects.bricksFallAnim").AddComponent<BricksFallAnimHandler>();
        W1L13FireBallAddForce fireStick = Place(atm, "w2Level13Objects.FireBallAddForceScript").GetComponent<W1L13FireBallAddForce>();
        // RotateCircularSpike is added to the same object as W1L13FireBallAddForce.
        fireStick.gameObject.AddComponent<RotateCircularSpike>().rotateSpeed = 200;
        fireStick.forceX = 150;
        fireStick.forceY = 150;
        // Seven fire balls, each an Obstacle trigger, made before ResetFireStick is called so that
        // they exist when it runs.
        for (int i = 0; i < 7; i++)
            Hazard(Obj("FireBall" + (i + 1), fireStick.transform, typeof(Rigidbody2D), typeof(BoxCollider2D)), "Obstacle");
        fireStick.ResetFireStick();
        Place(atm, "w2Level13Objects.brickFallToFireBallAnim").AddComponent<AnimationEventsHandler>();

        // The pipes of level 14 and their water, and the star that breaks them.
        Transform level14 = newWorld.GetChild(13);
        // Three water templates at x -2, 0 and 2, with matching pos values at height 2.
        _TestPipeWater pipeWater = Place(atm, "w2Level14Objects.testPipeWater").GetComponent<_TestPipeWater>();
        pipeWater.prefab = PipeWater("PipeWater1", -2f);
        pipeWater.prefab2 = PipeWater("PipeWater2", 0f);
        pipeWater.prefab3 = PipeWater("PipeWater3", 2f);
        pipeWater.pos = new Vector3(-2f, 2f, 0);
        pipeWater.pos2 = new Vector3(0f, 2f, 0);
        pipeWater.pos3 = new Vector3(2f, 2f, 0);
        pipeWater.timeTo = 0.5f;
        // NewWorldLevel14 gets three taps and three break points, all of them triggers.
        for (int i = 1; i <= 3; i++)
        {
            GameObject tap = Obj("W2L14WaterFromPipe" + i, level14, typeof(BoxCollider2D));
            tap.GetComponent<BoxCollider2D>().isTrigger = true;
            tap.AddComponent<W2L14WaterOnOff>();
            GameObject breakPoint = Obj("MovingStarBreakPipe" + i, level14, typeof(BoxCollider2D));
            breakPoint.GetComponent<BoxCollider2D>().isTrigger = true;
        }
        GameObject star = Prefab("MovingStar", "Obstacle", typeof(BoxCollider2D));
        star.GetComponent<BoxCollider2D>().isTrigger = true;
        W2L14MovingStar moving = star.AddComponent<W2L14MovingStar>();
        // The moving star travels between x 2.617 and -3 at height 0.5.
        moving.points = new[] { new Vector3(2.617f, 0.5f, 0), new Vector3(-3f, 0.5f, 0) };
        moving.moveSpeed = 2f;
        moving.rotateSpeed = 180f;
        Set(atm, "w2Level14Objects.movingStarPrefab", star);

        // Levels 15 and 16 both use W2L15PlatMoveHandler.
        PlatMove(atm, "w2Level15Objects.w2L15PlatMoveHandler", characters);
        PlatMove(atm, "w2Level16Objects.w2L16PlatMoveHandler", characters);
        Animation[] bricks = new Animation[15];
        for (int i = 0; i < 15; i++)
            bricks[i] = Obj("FallingBrick" + (i + 1), newWorld.GetChild(16), typeof(Animation), typeof(BoxCollider2D)).GetComponent<Animation>();
        Set(atm, "w2Level17Objects.brickFallAnims", bricks);
        // NewWorldLevel18's platform starts at x 3.1 and is given a target of x -3 and a speed of
        // 1.
        W2L18PlatformMove moveL18 = Obj("MovingPlatformL18", newWorld.GetChild(17), typeof(BoxCollider2D)).AddComponent<W2L18PlatformMove>();
        moveL18.transform.localPosition = new Vector3(3.1f, 0, 0);
        moveL18.speed = 1f;
        moveL18.target = new Vector3(-3f, 0, 0);
        moveL18.characterParent = characters;

        BallGenerator generator = Place(atm, "w2Level19Objects.ballGenerator").AddComponent<BallGenerator>();
        generator.ballPrefab = ball;
        foreach (string block in new[] { "block1", "block2", "block3", "block4" })
        {
            GameObject b = Obj(block, newWorld.GetChild(18), typeof(Rigidbody2D), typeof(BoxCollider2D));
            b.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Static;
            // The block fields are set by name, so BallGenerator must have public fields block1 to
            // block4; for a missing one GetField gives null and the SetValue call throws.
            typeof(BallGenerator).GetField(block).SetValue(generator, b);
        }
        Place(atm, "w2Level20Objects.ballGenerator").AddComponent<BallGeneratorLevel20>().ballPrefab = ball;
        foreach (string block in new[] { "block1", "block2", "block3" })
            Place(atm, "w2Level20Objects." + block, typeof(BoxCollider2D)).AddComponent<W2Level20BlockDisappear>();

        GameObject wings = Place(atm, "w2Level21Objects.wings", typeof(Animation));
        wings.transform.position = new Vector3(1f, 0.5f, 0);
        // The start position is copied from the wings after they are moved, and their default
        // parent is NewWorldLevel21.
        Set(atm, "w2Level21Objects.wingsStartPos", wings.transform.position);
        Set(atm, "w2Level21Objects.wingsDefaultParent", newWorld.GetChild(20));
        W2L21BallGenerator ballsL21 = Obj("BallGeneratorL21", newWorld.GetChild(20)).AddComponent<W2L21BallGenerator>();
        ballsL21.ballPrefab = ball;
        // Balls for level 21 come from (4, 3).
        ballsL21.pos = new Vector3(4f, 3f, 0);

        // The ball game of new-world level 22.
        Transform level22 = newWorld.GetChild(21);
        GameObject ballPlatform = Obj("PlatformBallGame", level22, typeof(BoxCollider2D));
        // A MovePlatform with a ball rest 0.3 above it.
        ballPlatform.AddComponent<MovePlatform>().maxMoveSpeed = 2f;
        Obj("BallRest", ballPlatform.transform).transform.localPosition = new Vector3(0, 0.3f, 0);
        GameObject orbit = Obj("OrbitBall", level22, typeof(Rigidbody2D), typeof(BoxCollider2D));
        testAddForce orbitScript = orbit.AddComponent<testAddForce>();
        // The orbit centre is a separate object in the level at (0.478, 0.543).
        orbitScript.box = Obj("OrbitCentre", level22).transform;
        orbitScript.box.localPosition = new Vector3(0.478f, 0.543f, 0);
        orbit.transform.localPosition = new Vector3(0, 0.3f, 0);
        GameObject pushed = Obj("PushedBall", level22, typeof(Rigidbody2D), typeof(BoxCollider2D));
        pushed.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Kinematic;
        // The pushed ball has a kinematic body and forces of 50 and 100.
        AddForceAtStart push = pushed.AddComponent<AddForceAtStart>();
        push.forceX = 50;
        push.forceY = 100;
        // BallRider's default parent is Characters.
        Obj("BallRider", level22, typeof(BoxCollider2D)).AddComponent<BlockBallForce>().defaultParent = characters;
        Obj("TestScript", level22).AddComponent<testScript>();
        Obj("TestCollission", level22, typeof(BoxCollider2D)).AddComponent<testcollission>();
    }

    static void PlatMove(AnimationTriggerManager atm, string path, Transform characters)
    {
        W2L15PlatMoveHandler handler = Place(atm, path, typeof(BoxCollider2D)).GetComponent<W2L15PlatMoveHandler>();
        // startPos is the world position right after Place, and both points are offsets from it:
        // for a start s they are s + (0, 2) and s + (3, 2).
        handler.startPos = handler.transform.position;
        handler.pointsL15 = new[] { handler.startPos + new Vector3(0, 2f, 0), handler.startPos + new Vector3(3f, 2f, 0) };
        handler.moveSpeed = 1.5f;
        handler.normalParent = characters.gameObject;
    }

    static GameObject PipeWater(string name, float x)
    {
        // Water templates live under Prefabs. For x -2 the waypoints are (-2, 1), (-2, -0.3) and
        // (-1, -0.3): a drop, then a step to the right.
        GameObject water = Prefab(name, "Untagged", typeof(SpriteRenderer));
        water.AddComponent<MovePipeWater>().moveSpeed = 2f;
        Obj("Waypoint1", water.transform).transform.localPosition = new Vector3(x, 1f, 0);
        Obj("Waypoint2", water.transform).transform.localPosition = new Vector3(x, -0.3f, 0);
        Obj("Waypoint3", water.transform).transform.localPosition = new Vector3(x + 1f, -0.3f, 0);
        return water;
    }

    static void PressingButton(string name, Transform parent)
    {
        // A trigger button with a ButtonTop child 0.35 up, whose script is handed its own
        // collider.
        GameObject button = Obj(name, parent, typeof(Animation), typeof(BoxCollider2D));
        button.GetComponent<BoxCollider2D>().isTrigger = true;
        Obj("ButtonTop", button.transform).transform.localPosition = new Vector3(0, 0.35f, 0);
        button.AddComponent<PressingButtonScript>().boxCollider2D = button.GetComponent<BoxCollider2D>();
    }

    static void TestButton(Transform parent, string name, GameManager.World world, int level, PlayerManager.CurrentControls controls)
    {
        TestLevelsData data = Obj(name, parent, typeof(RectTransform), typeof(Button)).AddComponent<TestLevelsData>();
        data.world = world;
        data.levelNum = level;
        data.controls = controls;
    }

    static GameObject Icons(string name, Transform parent, int count)
    {
        GameObject bar = Obj(name, parent, typeof(RectTransform));
        // Makes Life1 to LifeN, one Image each.
        for (int i = 0; i < count; i++)
            Obj("Life" + (i + 1), bar.transform, typeof(RectTransform), typeof(Image));
        return bar;
    }

    /// <summary>A level; the last of each world ends in its own way and has no finish.</summary>
    static void Level(Transform world, string name, bool active, bool withFinish)
    {
        Transform level = Obj(name, world).transform;
        // Spawn is made first, so it is child 0, at x -3.
        Obj("Spawn", level).transform.localPosition = new Vector3(-3f, 0, 0);
        // The ground is centred at x -1.5 and is 7 wide, so it spans x -5 to 2. The walls at ±5.25
        // are 4 tall and centred at y 1, so they span y -1 to 3.
        Box("Ground", level, new Vector3(-1.5f, -0.55f, 0), new Vector2(7f, 0.5f));
        Box("LeftWall", level, new Vector3(-5.25f, 1f, 0), new Vector2(0.5f, 4f)).tag = "WallColliders";
        Box("RightWall", level, new Vector3(5.25f, 1f, 0), new Vector2(0.5f, 4f)).tag = "WallColliders";
        if (withFinish)
        {
            // The finish is a trigger tagged FinishTag at x 4.5.
            GameObject finish = Obj("Finish", level, typeof(BoxCollider2D));
            finish.tag = "FinishTag";
            finish.GetComponent<BoxCollider2D>().isTrigger = true;
            finish.transform.localPosition = new Vector3(4.5f, 0, 0);
        }
        // Whether the level is active is set last, after all its children exist.
        level.gameObject.SetActive(active);
    }

    /// <summary>A hazard the player meets: a trigger with the tag the game checks.</summary>
    static GameObject Hazard(GameObject go, string tag)
    {
        // The object must already have a BoxCollider2D; without one this line throws.
        go.tag = tag;
        go.GetComponent<BoxCollider2D>().isTrigger = true;
        return go;
    }

    static GameObject Box(string name, Transform parent, Vector3 position, Vector2 size)
    {
        GameObject go = Obj(name, parent, typeof(BoxCollider2D));
        // The Ground layer, the one PlayerManager.whatIsGround tests.
        go.layer = LayerMask.NameToLayer("Ground");
        go.transform.localPosition = position;
        go.GetComponent<BoxCollider2D>().size = size;
        return go;
    }

    static GameObject Obj(string name, Transform parent, params Type[] components)
    {
        GameObject go = new GameObject(name, components);
        // SetParent with false keeps local values, so a new object sits at its parent's origin. A
        // null parent leaves it at the root.
        if (parent != null)
            go.transform.SetParent(parent, false);
        return go;
    }

    static GameObject Prefab(string name, string tag, params Type[] components)
    {
        // Build must have set prefabs before any template is made.
        GameObject go = Obj(name, prefabs, components);
        go.tag = tag;
        return go;
    }

    /// <summary>Makes the object of an AnimationTriggerManager field in its level, with the
    /// field's component, and sets the field.</summary>
    static GameObject Place(AnimationTriggerManager atm, string path, params Type[] components)
    {
        // The object's name is the whole path, and its parent is the group's level, so
        // "level3Objects.spikeLeft" goes under ClassicLevel3 (child 2). A path with no dot makes
        // Substring throw.
        GameObject go = Obj(path, GroupLevel(path.Substring(0, path.IndexOf('.'))), components);
        Type type = FieldType(atm, path);
        // The field receives either the object itself or its component of the field's type.
        Set(atm, path, Convert(go, type));
        return go;
    }

    static object Convert(GameObject go, Type type)
    {
        if (type == typeof(GameObject))
            return go;
        // A component field takes an existing component of that type, or a newly added one if
        // there is none.
        return go.GetComponent(type) ?? go.AddComponent(type);
    }

    static Transform GroupLevel(string group)
    {
        // Returns null when the group is in neither map.
        if (classicGroups.TryGetValue(group, out int c))
            return classic.GetChild(c);
        if (newWorldGroups.TryGetValue(group, out int n))
            return newWorld.GetChild(n);
        return null;
    }

    static Type FieldType(object target, string path)
    {
        Type t = target.GetType();
        FieldInfo f = null;
        // Follows each dotted part through the field types, public fields only. For
        // "w1Level5Objects.pongPlatform" it reads the group field's type, then the type of
        // pongPlatform inside it.
        foreach (string part in path.Split('.'))
        {
            f = t.GetField(part);
            t = f.FieldType;
        }
        return t;
    }

    static object Get(object target, string path)
    {
        object value = target;
        foreach (string part in path.Split('.'))
            value = value.GetType().GetField(part).GetValue(value);
        // A destroyed or never-assigned Unity object reads as null, by Unity's equality.
        return value is UnityEngine.Object o && !o ? null : value;
    }

    /// <summary>Sets a field by its path, through the structs that hold it.</summary>
    static void Set(object target, string path, object value)
    {
        int dot = path.IndexOf('.');
        FieldInfo f = target.GetType().GetField(dot < 0 ? path : path.Substring(0, dot));
        if (dot < 0)
        {
            f.SetValue(target, value);
            return;
        }
        // For a struct group, GetValue returns a boxed copy. The inner Set writes into that box
        // and the next line stores it back; without that step the change would be lost.
        object inner = f.GetValue(target);
        Set(inner, path.Substring(dot + 1), value);
        f.SetValue(target, inner);
    }

    /// <summary>Gives every unset inspector field of every script a placeholder, named by its
    /// path; a field of a script type takes the scene's first script of that type if there is one.</summary>
    static void Fill()
    {
        // Each script is filled only once.
        HashSet<MonoBehaviour> done = new HashSet<MonoBehaviour>();
        while (true)
        {
            // Scripts are gathered before filling because FillFields can create objects and
            // scripts, which must not appear while Engine.Objects is being walked. Any new scripts
            // are picked up by the next pass.
            List<MonoBehaviour> todo = new List<MonoBehaviour>();
            foreach (GameObject go in StandIn.Engine.Objects)
                foreach (MonoBehaviour mb in go.GetComponents<MonoBehaviour>())
                    if (done.Add(mb))
                        todo.Add(mb);
            if (todo.Count == 0)
                return;
            foreach (MonoBehaviour mb in todo)
                FillFields(mb, mb.name + ".", mb.transform.parent);
        }
    }

    static void FillFields(object target, string prefix, Transform parent)
    {
        // Walks up to, but not into, MonoBehaviour; for a struct target the chain ends at null.
        for (Type t = target.GetType(); t != typeof(MonoBehaviour) && t != null; t = t.BaseType)
            foreach (FieldInfo f in t.GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly))
            {
                // Only inspector fields count: public fields and those marked SerializeField.
                if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null)
                    continue;
                Type type = f.FieldType;
                // Values that explicit code already set are kept. Only null references and
                // destroyed or unset Unity objects are replaced; other value types stay as they
                // are.
                object value = f.GetValue(target);
                string path = prefix + f.Name;
                // A serializable struct from the game's own assembly is filled field by field. Its
                // placeholders are named from the struct field, for example "level3Objects.x", and
                // go under that group's level when GroupLevel knows it; the filled box is then
                // written back.
                if (type.IsValueType && type.GetCustomAttribute<SerializableAttribute>() != null && type.Assembly == typeof(GameManager).Assembly)
                {
                    FillFields(value, f.Name + ".", GroupLevel(f.Name) ?? parent);
                    f.SetValue(target, value);
                }
                else if (value == null || (value is UnityEngine.Object o && !o))
                    f.SetValue(target, Placeholder(type, path, parent));
            }
    }

    static object Placeholder(Type type, string path, Transform parent)
    {
        if (type == typeof(string))
            return "";
        // Arrays become empty (length 0), and lists become new empty lists.
        if (type.IsArray)
            return Array.CreateInstance(type.GetElementType(), 0);
        if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            return Activator.CreateInstance(type);
        if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
        {
            // A script-typed field takes the first existing script of that type in Engine.Objects
            // order, whether it is active or not.
            if (typeof(MonoBehaviour).IsAssignableFrom(type))
                foreach (GameObject go in StandIn.Engine.Objects)
                    if (go.GetComponent(type) != null)
                        return go.GetComponent(type);
            // Otherwise a new object named by the path is made under PARENT. A RectTransform field
            // gets an object created with one, any other component is added by Convert, and a
            // Transform field takes the object's own transform.
            return Convert(Obj(path, parent, type == typeof(RectTransform) ? new[] { type } : new Type[0]), type);
        }
        if (typeof(UnityEngine.Object).IsAssignableFrom(type))
        {
            // Other Unity objects are created with their parameterless constructor and named by
            // the path.
            UnityEngine.Object blank = (UnityEngine.Object)Activator.CreateInstance(type);
            blank.name = path;
            return blank;
        }
        // Any other reference type stays null.
        return null;
    }
}

using UnityEngine;

/// <summary>
/// The level that scenes 3 to 7 share, laid out on one floor (its top at y 0): the goal, a hiding
/// spot, a low ceiling and a vent to the left of the children; a speaker, a one-way platform, a door,
/// a distraction and the bullies to the right, with the paired door and vent past them.
/// </summary>
public static partial class Scenes
{
    /// <summary>
    /// Built once per level scene; the scenes differ only in the teacher type handed to the goal.
    /// The floor spans x −15 to 61, and the walls cover its outer metre at each end.
    /// </summary>
    static void Level(GoalScript.TeacherType teacher)
    {
        GameObject cameraObject = MainCamera(0, 3, 7).gameObject;
        cameraObject.AddComponent<CameraController>();
        // Same width and centre as the floor, x −15 to 61, and y −2 to 14. Its renderer is off, so
        // the box is never drawn.
        Sprite("CameraBounds", 23, 6, 76, 16).AddComponent<CameraBounds>().renderer.enabled = false;

        GameObject sound = new GameObject("SoundController");
        sound.AddComponent<AudioSource>();
        sound.AddComponent<SoundController>();
        Music();

        GameObject game = new GameObject("Game");
        GameStateMachine state = game.AddComponent<GameStateMachine>();
        // Order 20 for the caught pictures and 21 for the stamped ones, so a stamped picture draws
        // over the plain one.
        state.boyLoseImage = Prefab<TransformableSprite>("BoyCaught", 3, 4, 20);
        state.girlLoseImage = Prefab<TransformableSprite>("GirlCaught", 3, 4, 20);
        state.boyLoseImageWithStamp = Prefab<SpriteRenderer>("BoyCaughtStamped", 3, 4, 21).gameObject;
        state.girlLoseImageWithStamp = Prefab<SpriteRenderer>("GirlCaughtStamped", 3, 4, 21).gameObject;
        // Each Backdrop call makes its own instance, so the lose, win and pause screens do not
        // share one.
        state.BlackScreen = Backdrop();
        state.BulliedSound = Clip("bullied");
        // Got, not added. Only GameStateMachine was added to this object, so this relies on that
        // add bringing the component in through RequireComponent. If it does not, victory is null
        // and the next line throws.
        VictorySequenceStateMachine victory = game.GetComponent<VictorySequenceStateMachine>();
        victory.BoyHighFive = Prefab<TransformableSprite>("BoyHighFive", 2, 3, 20);
        victory.GirlHighFive = Prefab<TransformableSprite>("GirlHighFive", 2, 3, 20);
        victory.HighFiveEffect = Prefab<TransformableSprite>("HighFive", 2, 2, 21);
        victory.StandingTeacherPrefab = Prefab<TransformableSprite>("Teacher", 1.2f, 2.4f, 20);
        victory.SittingTeacherPrefab = Prefab<TransformableSprite>("SittingTeacher", 1.2f, 1.8f, 20);
        victory.SittingTeacherDesk = Prefab<TransformableSprite>("Desk", 2.5f, 1.2f, 21);
        victory.LoaferPrefab = Prefab<TransformableSprite>("LoaferPicture", 1, 1.6f, 20);
        victory.YellerPrefab = Prefab<TransformableSprite>("YellerPicture", 1, 1.6f, 20);
        victory.WalkerPrefab = Prefab<TransformableSprite>("WalkerPicture", 1, 1.6f, 20);
        victory.LookerPrefab = Prefab<TransformableSprite>("LookerPicture", 1, 1.6f, 20);
        victory.BlackScreen = Backdrop();
        victory.StampSprite = Prefab<SpriteRenderer>("Stamp", 1, 1, 22).gameObject;
        GameObject winText = Host.Prefab("WinText");
        winText.AddComponent<TextMesh>().text = "Off to the teacher they go!";
        winText.AddComponent<TextMeshScript>();
        victory.WinTextPrefab = winText;
        victory.StampSound = Clip("stamp");
        victory.DetentionSound = Clip("detention");
        victory.highFiveSound = Clip("high five");
        game.AddComponent<PlayerDeathController>();
        game.AddComponent<PlayerInputScript>();
        PauseMenuScript pause = game.AddComponent<PauseMenuScript>();
        pause.buttonA = new Texture { name = "A button" };
        pause.buttonB = new Texture { name = "B button" };
        pause.buttonEnter = new Texture { name = "Enter key" };
        pause.buttonM = new Texture { name = "M key" };
        pause.controlsTexture = new Texture { name = "controls" };
        pause.font = new Font { name = "font" };
        pause.background = Backdrop();

        // The floor's top is at y 0 (centre −0.5, height 1). Character boxes are 1.6 high and
        // centred at 0.8, so they stand on it.
        Box("Floor", 23, -0.5f, 76, 1, "Default");
        Box("LeftWall", -14.5f, 5, 1, 10, "Default");
        Box("RightWall", 60.5f, 5, 1, 10, "Default");
        // The underside is at y 1.2 (centre 1.7, height 1). A standing character reaches 1.6 and
        // cannot pass; the boy crouched to 0.8 can.
        Box("LowCeiling", -9, 1.7f, 2, 1, "Default");
        // The top is at y 1.0. Characters and bullies collide with the Platforms layer only in y,
        // so they walk through it sideways and can land on it.
        Box("Platform", 9, 0.85f, 3, 0.3f, "Platforms");
        // Its layer is in no mover's collision lists, so nothing is stopped by it.
        GameObject goal = Box("Goal", -5, 1.5f, 2, 3, "IgnoreCharacterCollision");
        goal.tag = "Goal";
        goal.AddComponent<GoalScript>().type = teacher;

        GameObject shield = Solid(Prefab<SpriteRenderer>("Shield", 1.6f, 2, 1).gameObject, "Boy");
        shield.tag = "ProjectileShield";
        shield.AddComponent<Animator>();
        // The boy starts at x 0 and the girl at x 2. Each power object is made first so it can be
        // handed to its character.
        GameObject boy = Character<BoyPhysicalActionScript, BoyPowerScript>("BoyObject", "Boy", 0, shield.AddComponent<PowerProjectileShield>());
        boy.GetComponent<BoyPhysicalActionScript>().clip = Clip("roll");
        boy.GetComponent<BoyPowerScript>().clip = Clip("shield");
        boy.GetComponent<BoyPowerScript>().cooldownTime = 0.5f;
        BoxCollider2D boyBox = boy.GetComponent<BoxCollider2D>();
        // The roll clip crouches the boy's box to half his height while physicalAction is set,
        // feet kept where they are, so that he fits under the low ceiling.
        boy.GetComponent<Animator>().boolClip = (parameter, on) =>
        {
            // Other bools leave the box as it is.
            if (parameter != "physicalAction")
                return;
            // Standing, the box spans y 0 to 1.6. Crouched, it is 0.8 high and centred 0.4 below
            // the object's centre at 0.8, so it spans y 0 to 0.8.
            boyBox.size = new Vector2(1, on ? 0.8f : 1.6f);
            boyBox.center = new Vector2(0, on ? -0.4f : 0);
        };

        GameObject bubble = Solid(Prefab<SpriteRenderer>("Bubble", 3, 3, 1).gameObject, "ForceField");
        bubble.tag = "ForceField";
        bubble.AddComponent<Animator>();
        GameObject girl = Character<GirlPhysicalActionScript, GirlPowerScript>("GirlObject", "Girl", 2, bubble.AddComponent<PowerForceField>());
        girl.GetComponent<GirlPhysicalActionScript>().clip = Clip("jump");
        girl.GetComponent<GirlPowerScript>().cooldownTime = 0.5f;

        Box("HidingSpot", -2.5f, 1, 1.5f, 2, "IgnoreCharacterCollision").AddComponent<HidingScript>();
        // The vents sit near opposite ends, at x −12.5 and 58, and each sends to the other.
        VentScript ventIn = Box("Vent", -12.5f, 0.5f, 1.5f, 1, "Vent").AddComponent<VentScript>();
        VentScript ventOut = Box("ExitVent", 58, 0.5f, 1.5f, 1, "Vent").AddComponent<VentScript>();
        ventIn.ventTele = ventOut.gameObject;
        ventOut.ventTele = ventIn.gameObject;
        // Clip is called once, so both vents share one clip object.
        ventIn.clip = ventOut.clip = Clip("vent");
        Wormhole door = Box("Door", 14, 1.25f, 1.5f, 2.5f, "IgnoreCharacterCollision").AddComponent<Wormhole>();
        Wormhole otherDoor = Box("OtherDoor", 35, 1.25f, 1.5f, 2.5f, "IgnoreCharacterCollision").AddComponent<Wormhole>();
        door.doorTele = otherDoor.gameObject;
        otherDoor.doorTele = door.gameObject;
        // Both doors share one open-door sprite.
        door.openDoor = otherDoor.openDoor = new Sprite("OpenDoor", 1.5f, 2.5f);

        GameObject speaker = Box("Speaker", 5, 1.5f, 2, 3, "IgnoreCharacterCollision");
        speaker.AddComponent<Animator>();
        GossipGirlScript gossip = speaker.AddComponent<GossipGirlScript>();
        gossip.speech = Text("Speech", 5, 5, "Get past the bullies to the teacher!");
        gossip.sprite = Sprite("SpeechBubble", 5, 5, 6, 2).GetComponent<SpriteRenderer>();
        gossip.button = Sprite("SpeechButton", 7.5f, 4.5f, 0.5f, 0.5f).GetComponent<SpriteRenderer>();
        speaker.AddComponent<TutorialCharacterAnimationController>();

        LoaferScript loafer = Bully<LoaferScript>("Loafer", 24);
        GameObject distraction = Box("Distraction", 19, 0.75f, 3, 1.5f, "IgnoreCharacterCollision");
        distraction.AddComponent<Animator>();
        DistractionScript distract = distraction.AddComponent<DistractionScript>();
        // Only the loafer, at x 24, is listed for this distraction; the bullies further right are
        // not.
        distract.bullies = new BullyScript[] { loafer };
        distract.clip = Clip("distraction");
        distraction.AddComponent<DistractionAnimationController>();

        Bully<WalkerScript>("Walker", 30).DistanceFromOrigin = 3;

        YellerScript yeller = Bully<YellerScript>("Yeller", 40);
        // The yeller at x 40 shoots back toward the start every 2 seconds, over a range of 4.
        yeller.TimeBetweenShots = 2;
        yeller.Range = 4;
        yeller.DirectionToShoot = YellerScript.ShotDirection.LEFT;
        // The shot flies through walls in x and breaks where it overlaps one.
        BullyProjectileScript shot = Solid(Prefab<SpriteRenderer>("Shot", 0.5f, 0.3f, 0).gameObject, "Projectiles").AddComponent<BullyProjectileScript>();
        shot.Speed = 4;
        // With no gravity and an x-only default speed, the shot flies level.
        shot.GetComponent<MovementScript>().gravity = 0;
        shot.GetComponent<MovementScript>().defaultSpeed = new Vector2(1, 0);
        Collisions(shot.gameObject, new string[0], "Default");
        yeller.ProjectilePrefab = shot;

        // The looker faces right, away from the start; its vision square is its child, in front of it.
        LookerScript looker = Bully<LookerScript>("Looker", 50);
        looker.transform.localScale = new Vector3(-1, 1, 1);
        GameObject square = Box("VisionSquare", 54, 1, 4, 2, "IgnoreCharacterCollision");
        // Setting the parent keeps the square at world x 54. Its local x becomes (54 − 50) / −1 =
        // −4 and its local x scale becomes −1, so it moves and mirrors with the looker.
        square.transform.parent = looker.transform;
        Animator squareAnimator = square.AddComponent<Animator>();
        squareAnimator.clipLength = 1;
        squareAnimator.clipEndEvent = "ToggleState";
        looker.VisionSquare = square.AddComponent<LookerVisionSquareScript>();
        square.AddComponent<LookerRectangleAnimationController>();
        // Alpha is 0.2 while not looking and 0.5 while turning or looking.
        looker.NotLookColor = new Color(1, 1, 1, 0.2f);
        looker.TurnColor = new Color(1, 1, 0, 0.5f);
        looker.LookColor = new Color(1, 0, 0, 0.5f);
    }

    /// <summary>
    /// Makes a 1 by 1.6 character with its feet on the floor at x. Its layer and tag share one
    /// name. The order in which components are added matters; see the comment on the action.
    /// </summary>
    static GameObject Character<TAction, TPower>(string name, string tagAndLayer, float x, PowerScript power)
        where TAction : PhysicalActionScript, new()
        where TPower : CharacterPowerScript, new()
    {
        GameObject child = Box(name, x, 0.8f, 1, 1.6f, tagAndLayer);
        child.tag = tagAndLayer;
        child.AddComponent<Animator>();
        // The action comes before the movement, so a roll's step is taken in the same fixed step.
        child.AddComponent<TAction>();
        child.AddComponent<MovementScript>();
        // Walls stop it in x; in y it also lands on platforms.
        Collisions(child, Walls, "Default", "Platforms");
        child.AddComponent<TPower>().Power = power;
        child.AddComponent<InteractableScript>();
        child.AddComponent<CharacterAnimationController>();
        return child;
    }

    /// <summary>
    /// Bullies share the characters' 1 by 1.6 box and their collisions, use the Bully layer and
    /// walk at speed 2.
    /// </summary>
    static T Bully<T>(string name, float x) where T : BullyScript, new()
    {
        GameObject bully = Box(name, x, 0.8f, 1, 1.6f, "Bully");
        bully.AddComponent<Animator>();
        T script = bully.AddComponent<T>();
        script.WalkSpeed = 2;
        Collisions(bully, Walls, "Default", "Platforms");
        bully.AddComponent<BullyAnimationController>();
        return script;
    }

    /// <summary>
    /// One array is shared by every mover's collisions, so changing it changes them all.
    /// </summary>
    static readonly string[] Walls = { "Default" };

    static void Collisions(GameObject mover, string[] collideInX, params string[] collideInY)
    {
        BasicCollisionsScript collisions = mover.AddComponent<BasicCollisionsScript>();
        collisions.collideInX = collideInX;
        collisions.collideInY = collideInY;
    }

    static GameObject Box(string name, float x, float y, float width, float height, string layer)
    {
        return Solid(Sprite(name, x, y, width, height), layer);
    }

    /// <summary>A box collider the size of the object's sprite, on the layer.</summary>
    static GameObject Solid(GameObject shown, string layer)
    {
        // The object must already have a SpriteRenderer with a sprite. The collider takes the
        // sprite's size, e.g. 1.5 by 2.5 for a door.
        Vector3 size = shown.GetComponent<SpriteRenderer>().sprite.bounds.size;
        shown.AddComponent<BoxCollider2D>().size = new Vector2(size.x, size.y);
        shown.layer = LayerMask.NameToLayer(layer);
        return shown;
    }

    /// <summary>
    /// Makes a prefab that shows a blank sprite of the given size at the given sorting order, and
    /// returns its T.
    /// </summary>
    static T Prefab<T>(string name, float width, float height, int order) where T : Component, new()
    {
        GameObject prefab = Host.Prefab(name);
        SpriteRenderer renderer = prefab.AddComponent<SpriteRenderer>();
        renderer.sprite = new Sprite(name, width, height);
        renderer.sortingOrder = order;
        // When T is SpriteRenderer, this returns the renderer just added rather than adding a
        // second one.
        return prefab.GetComponent<T>() ?? prefab.AddComponent<T>();
    }

    /// <summary>The dark screen behind the lose, win and pause pictures, stretched over the view.</summary>
    static TransformableSprite Backdrop()
    {
        // Order 5 keeps it below the pictures at orders 20 to 22 that draw over it.
        TransformableSprite backdrop = Prefab<TransformableSprite>("Backdrop", 1, 1, 5);
        backdrop.gameObject.AddComponent<ExpandSpriteToScreen>();
        return backdrop;
    }

    /// <summary>
    /// A clip that has only a name.
    /// </summary>
    static AudioClip Clip(string name) { return new AudioClip { name = name }; }
}

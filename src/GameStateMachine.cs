/*
 * Runs the level's top-level flow as a state machine. Input stays off until the camera intro ends,
 * and gameplay runs until the goal reports a win or a player dies; a death plays a lose sequence
 * that ends in the Lose input state. Events from PlayerDeathController, CameraController and the
 * Goal object only set flags here, and the transitions poll those flags. A win hands control to
 * VictorySequenceStateMachine. The death path darkens the screen, raises the players and the cause
 * of death above it, and brings in a lose image before swapping in a stamped copy.
 */
using UnityEngine;

[RequireComponent(typeof(VictorySequenceStateMachine))]
public class GameStateMachine : MonoBehaviour {

    /// <summary>
    /// Set only by the first OnPlayerDeath call; later deaths are ignored.
    /// </summary>
    private bool playerDead = false;
    private GameObject deathObject = null;
    private PlayerDeathController.Player playerWhoDied = PlayerDeathController.Player.Boy;
    public TransformableSprite boyLoseImage;
    public TransformableSprite girlLoseImage;
    public GameObject boyLoseImageWithStamp;
    public GameObject girlLoseImageWithStamp;
    public TransformableSprite BlackScreen;
    public AudioClip BulliedSound;
    private bool playerWin = false;

    private bool waitingOnInitialCamera = true;
    /// <summary>
    /// Seconds between the lose image finishing its move and the stamped copy appearing.
    /// </summary>
    private float timeBeforeStamp = .25f;
    /// <summary>
    /// Seconds between the dark screen appearing and the lose image being spawned.
    /// </summary>
    private float timeBeforeImageSpiral = .5f;

    private bool imageAppeared;
    /// <summary>
    /// Countdown shared by the death states; each one reloads it on entry.
    /// </summary>
    private float time;

    private StateMachine stateMachine { get; set; }
    private CameraController controller { get; set; }
    private VictorySequenceStateMachine victoryMachine;
	// Use this for initialization
	void Start () {
        // These subscriptions feed the flags that the transitions check. The code expects all
        // three objects to be in the scene when Start runs.
        PlayerDeathController death = ((PlayerDeathController)FindObjectOfType(typeof(PlayerDeathController)));
        death.PlayerDeath += this.OnPlayerDeath;
        controller = ((CameraController)FindObjectOfType(typeof(CameraController)));
        controller.EndCameraIntro += delegate
        {
            waitingOnInitialCamera = false;
        };
        GoalScript goal = GameObject.FindGameObjectWithTag("Goal").GetComponent<GoalScript>();
        goal.WinGame += delegate
        {
            playerWin = true;
        };
        victoryMachine = this.GetComponent<VictorySequenceStateMachine>();
        SetUpGameStateMachine();
	}

    private void SetUpGameStateMachine()
    {
        stateMachine = new StateMachine();
        State initialState = new State();
        stateMachine.AddState(initialState);

        State gameplayState = new State();
        stateMachine.AddState(gameplayState);

        State victoryState = new State();
        stateMachine.AddState(victoryState);

        State playerDeathState = new State();
        stateMachine.AddState(playerDeathState);

        State playerDeathStateTransform = new State();
        stateMachine.AddState(playerDeathStateTransform);

        State playerDeathImage = new State();
        stateMachine.AddState(playerDeathImage);

        State endState = new State();
        stateMachine.AddState(endState);


        initialState.EnterActions.Add(delegate 
        {
            PlayerInputState.DisableAllInput(true);
        });

        initialState.Transitions.Add(new Transition(gameplayState, delegate { return !waitingOnInitialCamera; }));

        //Game Play State - Enables player input
        gameplayState.EnterActions.Add(delegate
        {
            PlayerInputState.EnableAllInput();
        });

        gameplayState.ExitActions.Add(delegate
        {
            PlayerInputState.DisableAllInput(true);
            // Freezing holds the camera still while the sequence that follows places its objects
            // relative to the camera's position.
            controller.FreezeCamera();
        });
        gameplayState.Transitions.Add(new Transition(victoryState, delegate { return playerWin; }));
        gameplayState.Transitions.Add(new Transition(playerDeathState, delegate { return playerDead; }));

        // The death state's enter action and the image state's exit action share this list through
        // the closure, so the renderers raised on entry are the ones lowered when the stamp
        // appears.
        System.Collections.Generic.List<SpriteRenderer> spritesToHideOnStamp = new System.Collections.Generic.List<SpriteRenderer>();
        playerDeathState.EnterActions.Add(delegate
        {
            time = timeBeforeImageSpiral;
            // The dark screen is spawned at the camera's x and y so it covers the current view.
            // The death-related sprites then get a sorting order one above it.
            TransformableSprite background = (TransformableSprite)Instantiate(BlackScreen, new Vector3(Camera.main.transform.position.x, Camera.main.transform.position.y, Camera.main.transform.position.z + 1),Quaternion.identity);
            background.SetColor(45f/255f,45f/255f,45f/255f,0);
            background.SetCurrentOpacity(1f);

            int newLayer = background.GetComponent<SpriteRenderer>().sortingOrder + 1;

            if (playerWhoDied == PlayerDeathController.Player.Boy)
            {
                GameObject.FindWithTag("Boy").GetComponent<SpriteRenderer>().sortingOrder = newLayer;
                spritesToHideOnStamp.Add(GameObject.FindWithTag("Boy").GetComponent<SpriteRenderer>());
            }
            else
            {
                GameObject.FindWithTag("Girl").GetComponent<SpriteRenderer>().sortingOrder = newLayer;
                spritesToHideOnStamp.Add(GameObject.FindWithTag("Girl").GetComponent<SpriteRenderer>());
            }

            deathObject.GetComponent<SpriteRenderer>().sortingOrder = newLayer;
            spritesToHideOnStamp.Add(deathObject.GetComponent<SpriteRenderer>());

            //Bring lookers and arrow lookers forward
            if (deathObject.transform.parent != null && deathObject.GetComponent<LookerVisionSquareScript>() != null)
            {
                deathObject.transform.parent.GetComponent<SpriteRenderer>().sortingOrder = newLayer + 1;
                spritesToHideOnStamp.Add(deathObject.transform.parent.GetComponent<SpriteRenderer>());
            }
            BullyProjectileScript script = deathObject.GetComponent<BullyProjectileScript>();
            // For a projectile, the bully that fired it is raised as well and its animation is
            // stopped.
            if(script != null)
            {
                script.Source.GetComponent<SpriteRenderer>().sortingOrder = newLayer;
                spritesToHideOnStamp.Add(script.Source.GetComponent<SpriteRenderer>());
                script.Source.GetComponent<Animator>().enabled = false;
            }
            
        });
        playerDeathState.StayActions.Add(delegate
        {
            time -= Time.deltaTime;
        });
        playerDeathState.Transitions.Add(new Transition(playerDeathStateTransform, delegate { return time <= 0; }));
        // Set by the transform state's enter action and read later, when the stamped copy takes
        // its position and scale.
        TransformableSprite image = null;
        playerDeathStateTransform.EnterActions.Add(delegate
        {
            
            switch (playerWhoDied)
            {
                case PlayerDeathController.Player.Girl:
                // Any value other than Boy falls through to the girl images.
                default:
                    Vector3 girlPos = GameObject.FindGameObjectWithTag("Girl").transform.position;
                    girlPos.z = 0;
                    image = (TransformableSprite)Instantiate(girlLoseImage, girlPos, Quaternion.identity);
                    break;
                case PlayerDeathController.Player.Boy:
                    Vector3 boyPos = GameObject.FindGameObjectWithTag("Boy").transform.position;
                    boyPos.z = 0;
                    image = (TransformableSprite)Instantiate(boyLoseImage, boyPos, Quaternion.identity);
                    break;
            }
            


            // The image moves from the player toward the camera center over one second, starting
            // at scale 0.1.
            image.SetDestination(new Vector2(Camera.main.transform.position.x,Camera.main.transform.position.y));
            image.transform.localScale = new Vector3(0.1f, 0.1f, this.transform.localScale.z);
            image.SetTransformTime(1.0f);

            
            float cameraHeight = Camera.main.orthographicSize * 2;
            SpriteRenderer renderer = image.GetComponent<SpriteRenderer>();
            Bounds spriteBounds = renderer.sprite.bounds;
            float spriteHeight = spriteBounds.size.y;
            float padding = 1.0f;
            // The scale is chosen so the sprite's height plus one unit of padding fills the view
            // height. For orthographicSize 5 and a sprite 4 units tall, the scale is 10 / 5 = 2.
            float targetScale = cameraHeight / (spriteHeight + padding);
            
            image.SetTargetScale(new Vector2(targetScale, targetScale));

            // Completion arrives as an event and is polled through imageAppeared by the next
            // transition.
            image.TransformationComplete += delegate
            {
                imageAppeared = true;
            };
            image.SetNumberOfRotations(5);
        });

        playerDeathStateTransform.Transitions.Add(new Transition(playerDeathImage, delegate { return imageAppeared; }));

        playerDeathImage.EnterActions.Add(delegate
        {
            time = timeBeforeStamp;
        });

        playerDeathImage.StayActions.Add(delegate
        {
            time -= Time.deltaTime;
        });
        // Runs when this state's timer ends and places the stamped copy over the moving image at
        // the same scale. The sound plays only if an object named SoundController exists.
        playerDeathImage.ExitActions.Add(delegate
        {
            GameObject endImage = null;
            switch (playerWhoDied)
            {
                case PlayerDeathController.Player.Girl:
                default:
                    endImage = (GameObject)Instantiate(girlLoseImageWithStamp, image.transform.position, Quaternion.identity);
                    break;
                case PlayerDeathController.Player.Boy:
                    endImage = (GameObject)Instantiate(boyLoseImageWithStamp, image.transform.position, Quaternion.identity);
                    break;
            }
            endImage.transform.localScale = image.transform.localScale;
            GameObject soundControllerObject = GameObject.Find("SoundController");
            if (soundControllerObject != null)
            {
                SoundController controller = soundControllerObject.GetComponent<SoundController>();
                controller.PlaySound(BulliedSound);
            }
        });

        playerDeathImage.Transitions.Add(new Transition(endState, delegate { return time <= 0; }));

        // Lowers the renderers raised on entering the death state to sorting order -1 as the stamp
        // appears.
        playerDeathImage.ExitActions.Add(delegate
        {
            foreach (SpriteRenderer currentRenderer in spritesToHideOnStamp)
            {
                currentRenderer.sortingOrder = -1;
            }
        });
        endState.EnterActions.Add(delegate
        {
            PlayerInputState.SetInputState(InputState.Lose);
        });


        victoryState.EnterActions.Add(delegate
        {
            victoryMachine.StartWinSequence();
        });
    }

    /// <summary>
    /// Acts on the first player death only. It records who died and what killed them, then stops
    /// movement and animation on the killer, on its parent's animator and on both players, so the
    /// scene holds still during the lose sequence.
    /// </summary>
    private void OnPlayerDeath(PlayerDeathController.Player player, GameObject deathObject)
    {
        if (!playerDead)
        {
            playerDead = true;
            playerWhoDied = player;
            MovementScript script = deathObject.GetComponent<MovementScript>();
            if (script != null)
            {
                script.enabled = false;
            }

            Animator deathObjectAnimator = deathObject.GetComponent<Animator>();
            if (deathObjectAnimator != null)
            {
                deathObjectAnimator.enabled = false;
            }
            if (deathObject.transform.parent != null)
            {
                Animator animator = deathObject.transform.parent.GetComponent<Animator>();
                if (animator != null)
                {
                    animator.enabled = false;
                }
            }


            // Stored for the death state's enter action, which raises this object's sprite and
            // checks its components.
            this.deathObject = deathObject;

            GameObject boy = GameObject.FindWithTag("Boy");
            boy.GetComponent<MovementScript>().enabled = false;
            boy.GetComponent<Animator>().enabled = false;

            GameObject girl = GameObject.FindWithTag("Girl");
            girl.GetComponent<MovementScript>().enabled = false;
            girl.GetComponent<Animator>().enabled = false;
        }



    }

	// Update is called once per frame
	void Update () {
        // Actions returned by the state machine are run here, in list order.
        System.Collections.Generic.List<System.Action> actions = stateMachine.Update();
        foreach (System.Action action in actions)
        {
            action();
        }
	}
}

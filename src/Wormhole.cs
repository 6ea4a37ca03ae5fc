/*
 * Paired doors that move an interacting player to doorTele over timeToTeleport seconds.
 * Interacting with a locked door unlocks it and its partner. Later interactions queue the player
 * with a countdown, hide them and block their interaction. FixedUpdate moves every queued player
 * by the same per-step offset until that player's timer runs out. useDoor then sets them at the
 * partner door and restores collider, depth, movement and interaction.
 */
using System.Collections.Generic;
using UnityEngine;

public class Wormhole : EnvironmentScript
{

    public float cooldownTime = 1f;
    static public float cooldown = 0;
    public bool isLocked = true;

    public float timeToTeleport = 1f;

    public Sprite openDoor;
    private SpriteRenderer sprite;

    public GameObject doorTele;

    Wormhole wh;

    float xDistance;
    float yDistance;

    /// <summary>
    /// Each entry pairs a travelling GameObject (item1) with its remaining seconds (item2). Several
    /// players can be in transit at once, each on their own timer.
    /// </summary>
    List<Tuple> doorUsers;

    // Use this for initialization
    void Start()
    {
        wh = doorTele.GetComponent<Wormhole>();

        sprite = gameObject.GetComponent<SpriteRenderer>();

        xDistance = (doorTele.transform.position.x - gameObject.transform.position.x) / (timeToTeleport / Time.fixedDeltaTime);
        yDistance = (doorTele.transform.position.y - gameObject.transform.position.y) / (timeToTeleport / Time.fixedDeltaTime);

        doorUsers = new List<Tuple>();
    }

    // Update is called once per frame
    void Update()
    {
    }

    void FixedUpdate()
    {   


        if (doorUsers.Count != 0)
        {
            //Keep a list of people for whom teleporting is over so we can remove them from the list
            List<Tuple> doneUsers = new List<Tuple>();
            // Finished entries are gathered in doneUsers and removed only after the loop, so
            // removal never shifts the indices still being walked.
            for (int i = 0; i < doorUsers.Count; i++)
            {
                GameObject doorUser = (GameObject) doorUsers[i].item1;
                float doorUserTimer = (float) doorUsers[i].item2;

                if (doorUserTimer > 0)
                {
                    doorUsers[i].item2 = (float) doorUsers[i].item2 - Time.fixedDeltaTime;
                    doorUser.transform.position = new Vector3(doorUser.transform.position.x + xDistance, doorUser.transform.position.y + yDistance, -100f);
                }
                else
                {
                    doneUsers.Add(doorUsers[i]);
                    useDoor(doorTele, doorUser);
                }                        
            }

            foreach (Tuple doneUser in doneUsers)
            {
                doorUsers.Remove(doneUser);
            }
        }
        
    }

    public void useDoor(GameObject newDoor, GameObject player)
    {
        BoxCollider2D doorBoxCollider = newDoor.collider2D as BoxCollider2D;
        BoxCollider2D playerBoxCollider = player.collider2D as BoxCollider2D;

        Vector2 doorScale = Vector2.Scale(newDoor.transform.localScale, doorBoxCollider.size);
        Vector2 playerScale = Vector2.Scale(player.transform.localScale, playerBoxCollider.size);
        Vector2 playerOffset = Vector2.Scale(player.transform.localScale, playerBoxCollider.center);

        // Same placement as the vent: the player's collider bottom ends 0.005 above the door's
        // scaled collider bottom, measured from the door's transform position.
        player.transform.position = new Vector3(newDoor.transform.position.x,
                                              newDoor.transform.position.y - (doorScale.y / 2f) + playerScale.y / 2f + 0.005f - playerOffset.y, 
                                              player.transform.position.z);

        player.GetComponent<BoxCollider2D>().enabled = true;
        player.transform.position = new Vector3(player.transform.position.x, player.transform.position.y, 0f);
        player.GetComponent<MovementScript>().enabled = true;

        // Any player not tagged Boy is treated as the girl here.
        if (player.CompareTag("Boy"))
            PlayerInputState.CanBoyInteract = true;
        else
            PlayerInputState.CanGirlInteract = true;
     }

    void unlockDoor()
    {
        isLocked = false;

        sprite.sprite = openDoor;
        // The partner is unlocked and shown open too.
        wh.isLocked = false;
        wh.sprite.sprite = openDoor;
    }

    public override void PerformInteraction(GameObject player)
    {
        if (isLocked)
        {
            // Unlocking uses up this interaction; the player is sent only when they interact
            // again.
            unlockDoor();
        }
        else if (wh.isLocked && !isLocked)
        {
            // Reached only when this door is open but its partner was locked some other way, since
            // unlockDoor opens both.
            print("door is locked!!!");
        }
        else
        {
            // The countdown starts at timeToTeleport, so with a 0.02 step and timeToTeleport 1 the
            // player moves for about 50 steps before arriving.
            Tuple newUser = new Tuple(player, timeToTeleport);
            doorUsers.Add(newUser);

            player.GetComponent<BoxCollider2D>().enabled = false;

            player.transform.position = new Vector3(player.transform.position.x, player.transform.position.y, -100f);
            player.GetComponent<MovementScript>().enabled = false;

            if (player.CompareTag("Boy"))
                PlayerInputState.CanBoyInteract = false;
            else
                PlayerInputState.CanGirlInteract = false;


        }
    }
}

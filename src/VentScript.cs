/*
 * Carries a rolling boy from this vent to ventTele over timeToTeleport seconds. PerformInteraction
 * hides him by turning off his collider and MovementScript, pushes him to z -100 and ends his
 * roll. FixedUpdate then shifts him by a fixed offset each step until the timer runs out. useVent
 * sets him down at the destination and restores his collider, depth and movement. The cooldown
 * only decides when the vent sound is stopped and can play again.
 */
using UnityEngine;

public class VentScript : EnvironmentScript
{
    public float timeToTeleport = 1f;
    public GameObject ventTele;

    float teleportTime = 0f;
    private bool hasTeleported = true;

    float xDistance;
    float yDistance;

    GameObject player;

    public float cooldown = 0f;
    public float cooldownTime = 3f;
    bool isOn = true;

    SoundController source;
    public AudioClip clip;
    // Use this for initialization
    void Start()
    {
        // The per-step offset is the total distance divided by the number of fixed steps in the
        // trip: a 10-unit gap, timeToTeleport 1 and a 0.02 step give 50 steps of 0.2.
        xDistance = (ventTele.transform.position.x - gameObject.transform.position.x) / (timeToTeleport / Time.fixedDeltaTime);
        yDistance = (ventTele.transform.position.y - gameObject.transform.position.y) / (timeToTeleport / Time.fixedDeltaTime);
        source = GameObject.Find("SoundController").GetComponent<SoundController>();
    }

    // Update is called once per frame
    void Update()
    {
        if (cooldown > 0f)
            cooldown -= Time.deltaTime;

        // The check is strictly below zero, so the sound stops on the first frame after the
        // countdown passes zero, and the next use may play it again.
        if (cooldown < 0f && !isOn)
        {
            source.StopSound();
            isOn = true;
        }
    }

    void FixedUpdate()
    {
        if (teleportTime > 0f)
        {
            teleportTime -= Time.fixedDeltaTime;
            player.transform.position = new Vector3(player.transform.position.x + xDistance, player.transform.position.y + yDistance, -100f);
        }
        //If we aren't done teleporting. accurately apply the velocity over the duration
        else if (!hasTeleported)
        {
            useVent(ventTele, player);
        }
    }

    public override void PerformInteraction(GameObject player)
    {
        if (player.gameObject.tag == "Boy" && player.GetComponent<BoyPhysicalActionScript>().IsRolling)
        {
            teleportTime = timeToTeleport;
            hasTeleported = false;
            this.player = player;
            player.GetComponent<BoxCollider2D>().enabled = false;
            player.transform.position = new Vector3(player.transform.position.x, player.transform.position.y, -100f);
            cooldown = cooldownTime;
            if (isOn)
            {
                source.PlaySound(clip);
                isOn = false;
            }
            player.GetComponent<MovementScript>().enabled = false;
            player.GetComponent<BoyPhysicalActionScript>().StopRolling();
        }

    }
    void useVent(GameObject newVent, GameObject player)
    { 
        
        BoxCollider2D ventBoxCollider = newVent.collider2D as BoxCollider2D;
        BoxCollider2D playerBoxCollider = player.collider2D as BoxCollider2D;

        Vector2 ventScale = Vector2.Scale(newVent.transform.localScale, ventBoxCollider.size);
        Vector2 playerScale = Vector2.Scale(player.transform.localScale, playerBoxCollider.size);
        Vector2 playerOffset = Vector2.Scale(player.transform.localScale, playerBoxCollider.center);

        // Puts the boy's collider bottom 0.005 above a point half the vent's scaled collider
        // height below the vent's position. With vent y 2, vent height 1, boy height 0.8 and no
        // offset, y becomes 1.905.
        player.transform.position = new Vector3(newVent.transform.position.x, 
                                              newVent.transform.position.y - (ventScale.y / 2f) + playerScale.y / 2f + 0.005f - playerOffset.y, 
                                              player.transform.position.z);

        player.GetComponent<BoxCollider2D>().enabled = true;
        player.transform.position = new Vector3(player.transform.position.x, player.transform.position.y, 0f);
        hasTeleported = true;
        player.GetComponent<MovementScript>().enabled = true;

    }

}

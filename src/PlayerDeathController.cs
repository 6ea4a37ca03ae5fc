/*
 * Each frame, decides whether a player dies from touching a Bully-layer or Projectiles-layer
 * collider, and raises PlayerDeath with the victim and the object that hit them. At most one death
 * is raised per frame. Bully contact kills, except that a hiding boy ignores bullies. Projectiles
 * are sorted by which players they touch, and the boy's power state then decides who is hit or
 * which projectiles are destroyed.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlayerDeathController : MonoBehaviour {
  public enum Player {
    Boy,
    Girl
  }

  public delegate void PlayerDeathDelegate(Player player, GameObject deathObject);
  public event PlayerDeathDelegate PlayerDeath;

  BoyPowerScript boy;
  GirlPowerScript girl;

	// Use this for initialization
	void Start () {
    boy = GameObject.FindGameObjectWithTag("Boy").GetComponent<BoyPowerScript>();
    girl = GameObject.FindGameObjectWithTag("Girl").GetComponent<GirlPowerScript>();

    //Do nothing
    PlayerDeath += (Player player, GameObject deathObject) => { return; };
	}
	
	// Update is called once per frame
	void Update() {
    bool boyHiding = boy.hide;
    bool applyBoyPower = boy.GetCurrentPowerState() == CharacterPowerScript.PowerState.On;

    // Projectiles touching only the boy, both players, or only the girl, keyed by instance id.
    Dictionary<int, Collider2D> boyOnlyBullets = new Dictionary<int, Collider2D>();
    Dictionary<int, Collider2D> sharedBullets = new Dictionary<int, Collider2D>();
    Dictionary<int, Collider2D> girlOnlyBullets = new Dictionary<int, Collider2D>();

    //------------ BOY DEATH ---------
    Collider2D[] collidersInsideBoy = BasicCollisionsScript.CheckCollisionsInside(boy.gameObject);
    // A disabled collider means that player gathers no hits this frame.
    if (!boy.gameObject.collider2D.enabled) {
      collidersInsideBoy = new Collider2D[] { };
    }
    foreach (Collider2D otherCollider in collidersInsideBoy) {
      // Bully contact ends the frame at once, before the girl or any projectile is checked.
      if (otherCollider.gameObject.layer == LayerMask.NameToLayer("Bully") && !boyHiding) {
        PlayerDeath(Player.Boy, otherCollider.gameObject);
        return;
      } else if (otherCollider.gameObject.layer == LayerMask.NameToLayer("Projectiles")) {
        boyOnlyBullets[otherCollider.GetInstanceID()] = otherCollider;
      }
    }

    //------------ GIRL DEATH ---------
    Collider2D[] collidersInsideGirl = BasicCollisionsScript.CheckCollisionsInside(girl.gameObject);
    if (!girl.gameObject.collider2D.enabled) {
      collidersInsideGirl = new Collider2D[] { };
    }
    foreach (Collider2D otherCollider in collidersInsideGirl) {
      if (otherCollider.gameObject.layer == LayerMask.NameToLayer("Bully")) {
        PlayerDeath(Player.Girl, otherCollider.gameObject);
        return;
      } else if (otherCollider.gameObject.layer == LayerMask.NameToLayer("Projectiles")) {
        // A projectile already seen on the boy moves to the shared set, so each id ends up in
        // exactly one of the three sets.
        if (boyOnlyBullets.ContainsKey(otherCollider.GetInstanceID())) {
          //remove the projectile from it, and then add it back to the differnet dictionary.
          boyOnlyBullets.Remove(otherCollider.GetInstanceID());
          sharedBullets[otherCollider.GetInstanceID()] = otherCollider;
        } else {
          girlOnlyBullets[otherCollider.GetInstanceID()] = otherCollider;
        }
      }
    }

    if (applyBoyPower) {
      // With power on, a projectile touching only the girl kills her, and it is marked
      // Indestructible first.
      if (girlOnlyBullets.Count > 0) {
        foreach (Collider2D otherCollider in girlOnlyBullets.Values) {
          otherCollider.GetComponent<BullyProjectileScript>().Indestructible = true;
          PlayerDeath(Player.Girl, otherCollider.gameObject);
          break;
        }
        return;
      } else if (sharedBullets.Count > 0) {
        float boyPosition = boy.transform.position.x;
        float girlPosition = girl.transform.position.x;
        foreach (Collider2D otherCollider in sharedBullets.Values) {
          BullyProjectileScript proj = otherCollider.gameObject.GetComponent<BullyProjectileScript>();
          float projSign = Mathf.Sign(proj.Speed);
          // This is positive when the boy is right of the girl. With speed 3, boy x 2 and girl x
          // 0, both signs are +1, so the girl dies. With speed -3 the signs differ, so the
          // projectile is destroyed and the loop goes on.
          float playerSign = Mathf.Sign(boyPosition - girlPosition);

          if (projSign == playerSign) {
            otherCollider.GetComponent<BullyProjectileScript>().Indestructible = true;
            PlayerDeath(Player.Girl, otherCollider.gameObject);
            return;
          } else {
            Destroy(otherCollider.gameObject);
          }
        }
      }

      // This is reached only when no girl died. Projectiles touching only the boy are destroyed.
      foreach (Collider2D otherCollider in boyOnlyBullets.Values) {
        Destroy(otherCollider.gameObject);
      }
    } else {
      if (sharedBullets.Count > 0) {
        // With power off, a shared projectile kills the boy, or the girl if he is hiding.
        if (!boyHiding) {
          foreach (Collider2D otherCollider in sharedBullets.Values) {
            otherCollider.GetComponent<BullyProjectileScript>().Indestructible = true;
            PlayerDeath(Player.Boy, otherCollider.gameObject);
            break;
          }
        } else {
          foreach (Collider2D otherCollider in sharedBullets.Values) {
            otherCollider.GetComponent<BullyProjectileScript>().Indestructible = true;
            PlayerDeath(Player.Girl, otherCollider.gameObject);
            break;
          }
        }
        return;
      } else if (boyOnlyBullets.Count > 0 && !boyHiding) {
        foreach (Collider2D otherCollider in boyOnlyBullets.Values) {
          otherCollider.GetComponent<BullyProjectileScript>().Indestructible = true;
          PlayerDeath(Player.Boy, otherCollider.gameObject);
          break;
        }
        return;
      } else if (girlOnlyBullets.Count > 0) {
        foreach (Collider2D otherCollider in girlOnlyBullets.Values) {
          otherCollider.GetComponent<BullyProjectileScript>().Indestructible = true;
          PlayerDeath(Player.Girl, otherCollider.gameObject);
          break;
        }
        return;
      }
    }
	}

}

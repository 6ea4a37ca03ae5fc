/*
 * Finds the boy object at start and clears its hide flag. On each physics step, it calls
 * BoyIsHiding once for every overlapping collider named BoyObject.
 */
using UnityEngine;

public class HidingScript : EnvironmentScript {
  public BoyPowerScript boy;
  public SpriteRenderer change;

	// Use this for initialization
	void Start () {
    change = GameObject.Find("BoyObject").GetComponent<SpriteRenderer>();
    boy = GameObject.Find("BoyObject").GetComponent<BoyPowerScript>();
    boy.hide = false;
	}
	
	// Update is called once per frame
	void Update () {
	}

  void FixedUpdate()
  { 
    Collider2D[] collidersInside = BasicCollisionsScript.CheckCollisionsInside(gameObject);
    foreach (Collider2D other in collidersInside)
    {
      if (other.gameObject.name == "BoyObject")
      {
        boy.BoyIsHiding();
      }
    }
  }
}

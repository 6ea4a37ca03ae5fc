using UnityEngine;

public class InteractableScript : MonoBehaviour {

  // Use this for initialization
  void Start () {
  }
	
  // Update is called once per frame
  void Update () {
  }

  /// <summary>
  /// Calls PerformInteraction on every environment object overlapping this one, passing this object
  /// as the player.
  /// </summary>
  public void Interact(){
    //do this for all collisions inside
    Collider2D[] collidersInside = BasicCollisionsScript.CheckCollisionsInside(gameObject);
    foreach(Collider2D other in collidersInside) {
      EnvironmentScript env = other.gameObject.GetComponent<EnvironmentScript>();
      // Overlapping objects without an EnvironmentScript are skipped.
      if(env != null) {
        env.PerformInteraction(gameObject);
      } 
    }
  }
}

using UnityEngine;

/// <summary>
/// Base for objects players can interact with; the default interaction does nothing.
/// </summary>
public class EnvironmentScript : MonoBehaviour {

  // Use this for initialization
  void Start() {
    //Nothing to do
  }

  // Update is called once per frame
  void Update() {
    //Nothing to do
  }

  public virtual void PerformInteraction(GameObject player) {
    //Nothing to do
  }
}

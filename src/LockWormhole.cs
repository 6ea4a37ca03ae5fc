using UnityEngine;

public class LockWormhole : MonoBehaviour {
  // Use this for initialization
  void Start () {
	}
	
  // Update is called once per frame
  void Update () {
  }

  /// <summary>
  /// Empty, so overlapping triggers have no effect here.
  /// </summary>
  void OnTriggerStay2D(Collider2D other) {
  }
}

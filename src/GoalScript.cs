/*
 * On each physics step, checks what overlaps the goal. While both the boy and girl objects are
 * inside, it records the current level as completed and raises WinGame again on every step.
 */
using UnityEngine;

public class GoalScript : MonoBehaviour {
  public enum TeacherType {
    Standing,
    Sitting
  }

  public event System.Action WinGame;
  bool boy;
  bool girl;

  public TeacherType type;

  // Use this for initialization
  void Start () {
    boy = false;
    girl = false;

    // The empty handler keeps WinGame non-null, so it can be invoked without a check.
    WinGame += () => { return; };
  }

  void FixedUpdate()
  {
    Collider2D[] collidersInside = BasicCollisionsScript.CheckCollisionsInside(gameObject);
    boy = false;
    girl = false;
    foreach (Collider2D other in collidersInside)
    {
      if (other.gameObject.name == "BoyObject")
      {
        boy = true;
      }
      else if (other.gameObject.name == "GirlObject")
      {
        girl = true;
      }
    }

    if (boy && girl)
    {
      SaveGameManager.SaveCompletedLevel(Application.loadedLevel);
      WinGame();
    }
  }

}

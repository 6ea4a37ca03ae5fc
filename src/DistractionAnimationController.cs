using UnityEngine;

/// <summary>
/// Mirrors DistractionScript.isOn into the Animator "on" flag every frame.
/// </summary>
public class DistractionAnimationController : MonoBehaviour {
	
	// Private variables 
	DistractionScript distraction;
	Animator animator;
	
	// Use this for initialization
	void Start () 
	{
		distraction = GetComponent<DistractionScript>();
		animator = GetComponent<Animator>();
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (distraction.isOn)
        {
            animator.SetBool("on", true);
        }
        else
        {
            animator.SetBool("on", false);
        }
	}
}

using UnityEngine;

/// <summary>
/// Mirrors GossipGirlScript.isTalking into the Animator "on" flag.
/// </summary>
public class TutorialCharacterAnimationController : MonoBehaviour
{

    GossipGirlScript gossip;
    Animator animator;

	// Use this for initialization
	void Start ()
    {
        gossip = GetComponent<GossipGirlScript>();
        animator = GetComponent<Animator>();
	}
	
	// Update is called once per frame
	void Update () 
    {
		if (gossip.isTalking)
        {
            animator.SetBool("on", true);
        }
        else
        {
            animator.SetBool("on", false);
        }
	}
}

/*
 * When interacted with, tells every bully in its array that a distraction has started and plays
 * its clip through the shared sound controller. The sound stops once the cooldown, which each
 * interaction resets to cooldownTime, counts down below zero.
 */
using UnityEngine;

public class DistractionScript : EnvironmentScript {
  public float Range = 5.0f;
  public float cooldown;
  public float cooldownTime = 3.0f;
  public bool isOn;

  public BullyScript[] bullies;

  private SoundController source; 
  public AudioClip clip;

	// Use this for initialization
	void Start () {
    source = GameObject.Find("SoundController").GetComponent<SoundController>();
	}
	
	// Update is called once per frame
	void Update () {
    if (cooldown > 0) {
      cooldown -= Time.deltaTime;
    }
    if (cooldown < 0 && isOn) {
      isOn = false;
      source.StopSound();
    }
	}
	
  void FixedUpdate() {
    //Nothing to do
  }

  public override void PerformInteraction(GameObject player) {
    foreach (BullyScript bully in bullies) {
      bully.DistractionStart(this);
    }
    // This guard keeps repeated interactions from restarting the clip.
    if(!isOn) {
      isOn = true;
      source.PlaySound(clip);
    }
    cooldown = cooldownTime;
  }
}

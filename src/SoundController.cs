using UnityEngine;

/// <summary>
/// Plays one-shot clips through this object's AudioSource; other scripts find it by the name
/// "SoundController".
/// </summary>
public class SoundController : EnvironmentScript {
	
	//cooldowns for information
	public float cooldown = 0.0f;
	/// <summary>
	/// Neither cooldown field is read in this class.
	/// </summary>
	public float cooldownTime = 1.0f;
	
	AudioSource playSound;
	
	// Use this for initialization
	void Start () {
		playSound = GetComponent<AudioSource>();
	}//end start

	
	// Update is called once per frame
	void Update () {
		
	}//end Update
	
	public void PlaySound(AudioClip sound)
	{
		if (sound == null) { Debug.Log("There is no sound, LOL!"); }
		playSound.PlayOneShot(sound);
	}
	
	public void StopSound()
	{
		playSound.Stop();
	}
}

using UnityEngine;

public class CreditsScript : MonoBehaviour {
	
	private GUIText text;
	
	MusicController music;
	
	// Use this for initialization
	void Start ()
	{
		// Requires an object named MusicController in the scene.
		music = GameObject.Find("MusicController").GetComponent<MusicController>();
		
		music.PlayMusic();
	}//end start
	
	// Update is called once per frame
	void Update ()
	{
		if ( Input.GetKeyDown(KeyCode.Escape) || Input.GetButtonDown("B Button Boy") || Input.GetButtonDown("B Button Girl") )
		{
			Application.LoadLevel(0);
			music.StopMusic();
		}
		
		// Once every credit line has scrolled off and been destroyed, the credits end and scene 0
		// loads.
		if ( FindObjectsOfType(typeof(CreditsObject)).Length == 0 )
		{
			Application.LoadLevel(0);
			music.StopMusic();
			return;
		}
	}//end update
}//end class

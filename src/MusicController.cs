/*
 * Wraps the AudioSource on the MusicController object. Pausing only mutes it, so playback keeps
 * advancing while silent. PlayMusic looks the source up again if Start has not set it yet.
 */
using UnityEngine;

public class MusicController : MonoBehaviour {

	AudioSource source;
	// Use this for initialization
	void Start () {
        source = GameObject.Find("MusicController").GetComponent<AudioSource>();
	}
	
	// Update is called once per frame
	void Update () {
	
	}


    void Awake()
    {

    }

    public void PlayMusic()
    {
        if(source == null)
        {
            source = GameObject.Find("MusicController").GetComponent<AudioSource>();
        }
        source.Play();
    }

    public void StopMusic()
    {
        source.Stop();
    }

    public void PauseMusic()
    {
        source.mute = true;
    }

    public void UnpauseMusic()
    {
        source.mute = false;
    }
}

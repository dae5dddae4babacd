/*
 * Wraps the AudioSource on the same object so other scripts can play, stop, pause and resume the
 * Traccia1 track.
 */
using UnityEngine;
using UnityEngine.UI;

public class AudioManager : MonoBehaviour {


    public AudioClip Traccia1;

    private AudioClip Traccia;


// Use this for initialization
void Start () {

	
	}
	
	// Update is called once per frame
	void Update () {


	}

    public void Play()
    {
        // Play always restarts from Traccia1, replacing whatever clip the source held.
        Traccia = Traccia1;
        GetComponent<AudioSource>().clip = Traccia;
        GetComponent<AudioSource>().Play();
    }

    public void Stop()
    {

        GetComponent<AudioSource>().Stop();

    }

    public void Pausa()
    {

        GetComponent<AudioSource>().Pause();

    }

    public void UnPausa()
    {

        GetComponent<AudioSource>().UnPause();

    }

}

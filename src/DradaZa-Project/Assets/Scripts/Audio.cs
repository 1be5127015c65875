/*
 * Plays looping background music and sound effects at volumes taken from the shared GameControl
 * multipliers; other scripts lower, restore, stop or restart the music through its public methods.
 */
using UnityEngine;

public class Audio : MonoBehaviour {

    public AudioSource backgroundMusic;
    public bool playMusicOnInitialization;

    // Use this for initialization
    void Start () {
        backgroundMusic.volume = GameControl.instance.gameMusicMult;
        backgroundMusic.loop = true;
        if(playMusicOnInitialization)
        {
            backgroundMusic.Play(); 
        }
      
	}

    public void ChangeMusicVolume(float newVolume)
    {
        backgroundMusic.volume = newVolume;
    }
	
    public void PlaySFX(AudioSource aud)
    {
        // Each effect's volume is reset from the current multiplier just before it plays.
        aud.volume = GameControl.instance.gameSFXMult;
        aud.Play();
    }

    public void StopBackgroundMusic()
    {
        backgroundMusic.Stop();
    }

    public void StartBackgroundMusic()
    {
        backgroundMusic.Play();
    }
}

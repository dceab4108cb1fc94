using UnityEngine;

/// <summary>
/// Plays the menu music and the button clicks. Other scripts reach it through _SoundManager.
/// </summary>
public class SoundManager : MonoBehaviour
{
    public static SoundManager _SoundManager;

    public AudioSource sfxSource, musicSource;
    public AudioClip mainMenuMusic, buttonClickSound;

    void Awake ()
    {
        _SoundManager = this;
    }

    public void playMainMenuSounds (float temp)
    {
        musicSource.clip = mainMenuMusic;
        musicSource.volume = temp;
        musicSource.Play();
    }

    public void playButtonClickSound ()
    {
        sfxSource.PlayOneShot(buttonClickSound);
    }
}

using UnityEngine;

/// <summary>
/// One instance, kept across scene loads. Music loops on its own source, so the end sounds and
/// clicks don't cut it.
/// </summary>
public class SoundManager_Script : MonoBehaviour
{
    public static SoundManager_Script _instance;

    public AudioClip gpSound, mmSound, levelFail, levelComplete, clickSound, pickUpSound;
    public AudioSource musicSource, effectSource, endSource;

    void Awake()
    {
        _instance = this;
        DontDestroyOnLoad(gameObject);
    }

    public void playMusic_Sound(AudioClip clip)
    {
        musicSource.clip = clip;
        musicSource.loop = true;
        musicSource.Play();
    }

    public void gp_Sound_Stop()
    {
        musicSource.Pause();
    }

    public void gp_Sound_Resume()
    {
        musicSource.UnPause();
    }

    public void buttonClickSound()
    {
        effectSource.PlayOneShot(clickSound);
    }

    public void PickUpSound()
    {
        effectSource.PlayOneShot(pickUpSound);
    }

    public void levelFail_Or_CompleteSound(AudioClip clip)
    {
        endSource.clip = clip;
        endSource.Play();
    }

    public void Stop_levelFail_Or_CompleteSound()
    {
        endSource.Stop();
    }
}

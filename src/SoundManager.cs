using UnityEngine;

/// <summary>
/// Plays the music, the walk loop and the character's one-shot sounds, while the stored sound and
/// music settings are "Yes".
/// </summary>
public class SoundManager : MonoBehaviour
{
    public static SoundManager _instance;

    public AudioClip mainMusic;
    public AudioClip walkClip;
    public AudioClip jumpSound;
    public AudioClip dieDound;

    public AudioSource musicSource;
    public AudioSource walkSource;
    public AudioSource actionSource;

    void Awake()
    {
        _instance = this;
    }

    public void StartPlayingMainMusic()
    {
        if (PlayerPrefs.GetString("IsMusicOn") != "Yes")
            return;
        musicSource.clip = mainMusic;
        musicSource.loop = true;
        musicSource.Play();
    }

    public void StopPlayingMainMusic()
    {
        musicSource.Stop();
    }

    /// <summary>
    /// Called every frame while walking, so the loop is started only when it is not playing yet.
    /// </summary>
    public void PlayCharacterWalkClip()
    {
        if (PlayerPrefs.GetString("IsSoundOn") != "Yes" || walkSource.isPlaying)
            return;
        walkSource.clip = walkClip;
        walkSource.loop = true;
        walkSource.Play();
    }

    public void StopCharacterWalkClip()
    {
        walkSource.Stop();
    }

    public void PlayCharacterActionClip(AudioClip clip)
    {
        if (PlayerPrefs.GetString("IsSoundOn") != "Yes")
            return;
        actionSource.PlayOneShot(clip);
    }
}

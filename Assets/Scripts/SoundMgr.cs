using UnityEngine;

/// <summary>
/// Plays the background music and the sound effects through its two sources. One copy is kept
/// across scenes; a later scene's copy removes itself.
/// </summary>
public class SoundMgr : MonoBehaviour
{
    public static SoundMgr instance = null;

    private AudioSource bgmSource;
    private AudioSource effectSource;
    private bool isBGMOn = true;
    private bool isSoundEffectOn = true;

    void Awake()
    {
        if (instance == null)
            instance = this;
        else if (instance != this)
            Destroy(gameObject);
        DontDestroyOnLoad(gameObject);

        bgmSource = gameObject.AddComponent<AudioSource>();
        bgmSource.loop = true;
        effectSource = gameObject.AddComponent<AudioSource>();
    }

    /// <summary>
    /// Off stops the music; on lets the next PlayBGM play again.
    /// </summary>
    public bool IsBGMOn
    {
        get
        {
            return isBGMOn;
        }
        set
        {
            isBGMOn = value;
            if (!value)
                bgmSource.Stop();
        }
    }

    public bool IsSoundEffectOn
    {
        get
        {
            return isSoundEffectOn;
        }
        set
        {
            isSoundEffectOn = value;
        }
    }

    public void PlayBGM(AudioClip clip)
    {
        bgmSource.clip = clip;
        if (isBGMOn)
            bgmSource.Play();
    }

    public void PlaySoundEffect(float volume, AudioClip clip)
    {
        if (isSoundEffectOn)
            effectSource.PlayOneShot(clip, volume);
    }

    public void StopBGM()
    {
        bgmSource.Stop();
    }

    public void StopAllSound()
    {
        bgmSource.Stop();
        effectSource.Stop();
    }
}

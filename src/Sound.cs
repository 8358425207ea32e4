using UnityEngine;

/// <summary>
/// Plays the game's clips on its channels: each channel an AudioSource, channel 0 the music.
/// </summary>
public class Sound : MonoBehaviour
{
    public AudioClip[] clips;
    public AudioSource[] channels;
    static Sound main;

    void Awake()
    {
        main = this;
        DontDestroyOnLoad(gameObject);
    }

    /// <summary>
    /// A one-shot plays over what the channel is playing; otherwise the clip replaces it.
    /// </summary>
    public static void Play(int clip, int channel, bool oneShot)
    {
        if (oneShot)
        {
            main.channels[channel].PlayOneShot(main.clips[clip]);
            return;
        }
        main.channels[channel].clip = main.clips[clip];
        main.channels[channel].Play();
    }

    public static void Stop(int channel)
    {
        main.channels[channel].Stop();
    }

    public static void SetPause(int channel, bool pause)
    {
        if (pause)
        {
            main.channels[channel].Pause();
        }
        else
        {
            main.channels[channel].UnPause();
        }
    }
}

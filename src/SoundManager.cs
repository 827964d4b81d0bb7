using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays the music and the sound effects of a scene. The clips are blank placeholders named after
/// the MusicName constants. Mute comes from SetManager.SoundMute.
/// </summary>
public class SoundManager : MonoBehaviour
{
    public static SoundManager Instance;

    public AudioSource musicAudioCSource;

    public AudioSource effectAudioSource;

    Dictionary<string, AudioClip> clips = new Dictionary<string, AudioClip>();

    void Awake()
    {
        Instance = this;
        musicAudioCSource = gameObject.AddComponent<AudioSource>();
        musicAudioCSource.loop = true;
        musicAudioCSource.playOnAwake = false;
        effectAudioSource = gameObject.AddComponent<AudioSource>();
        effectAudioSource.playOnAwake = false;

        string[] names = new string[] { MusicName.BGMName0, MusicName.click, MusicName.Failed, MusicName.Success, MusicName.Car_Horn2 };
        for (int i = 0; i < names.Length; i++)
        {
            clips.Add(names[i], AudioClip.Create(names[i], 1, 1, 44100, false));
        }
    }

    public float BGMVolume
    {
        get { return musicAudioCSource.volume; }
        set { musicAudioCSource.volume = value; }
    }

    /// <summary>
    /// Plays an effect by clip name, unless the sound is muted.
    /// </summary>
    public void PlayAudio(string name)
    {
        if (SetManager.Instance.SoundMute)
        {
            return;
        }
        effectAudioSource.PlayOneShot(clips[name]);
    }

    /// <summary>
    /// Makes the named clip the music and plays it unless muted. The clip is kept either way, so
    /// PlayBGM() can start it after unmuting.
    /// </summary>
    public void PlayBGM(string name)
    {
        musicAudioCSource.clip = clips[name];
        if (!SetManager.Instance.SoundMute)
        {
            musicAudioCSource.Play();
        }
    }

    /// <summary>
    /// Starts or stops the current music to match the mute setting.
    /// </summary>
    public void PlayBGM()
    {
        if (SetManager.Instance.SoundMute)
        {
            musicAudioCSource.Stop();
        }
        else if (!musicAudioCSource.isPlaying)
        {
            musicAudioCSource.Play();
        }
    }

    public void StopBGM()
    {
        musicAudioCSource.Stop();
    }
}

using UnityEngine;

/// <summary>
/// The engine sound of the race car. LineCarControl sets its pitch from the speed.
/// </summary>
public class LineCarAudio : MonoBehaviour
{
    public AudioSource source;

    void Start()
    {
        source.Play();
    }
}

using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Blinks the race time red and white while enabled (the last ten seconds).
/// </summary>
public class TimeBlink : MonoBehaviour
{
    public Text text;

    float t;

    void Update()
    {
        t += Time.deltaTime;
        text.color = (int)(t * 4) % 2 == 0 ? Color.red : Color.white;
    }

    void OnDisable()
    {
        t = 0;
        text.color = Color.white;
    }
}

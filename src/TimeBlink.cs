using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The last ten seconds: while enabled the overlay shows and the race time blinks red and white.
/// </summary>
public class TimeBlink : MonoBehaviour
{
    public Text text;

    public GameObject overlay;

    float t;

    void OnEnable()
    {
        overlay.SetActive(true);
    }

    void Update()
    {
        t += Time.deltaTime;
        text.color = (int)(t * 4) % 2 == 0 ? Color.red : Color.white;
    }

    void OnDisable()
    {
        t = 0;
        text.color = Color.white;
        overlay.SetActive(false);
    }
}

using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Small UI tweens run as coroutines on this behaviour. Each one shows its start value at once,
/// moves a step per frame and ends exactly on its end value.
/// </summary>
public class UIAnimation : MonoBehaviour
{
    public static UIAnimation Instance;

    void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// Animates a text's font size from `from` to `to`.
    /// </summary>
    public void TransFontSize(Text t, float from, int to, float duration, float delay)
    {
        StartCoroutine(Tween(duration, delay, k => t.fontSize = Mathf.RoundToInt(Mathf.Lerp(from, to, k))));
    }

    /// <summary>
    /// Moves a UI element's position from `from` to `to`.
    /// </summary>
    public void TransformPosition(RectTransform rt, Vector3 from, Vector3 to, float duration, float delay)
    {
        StartCoroutine(Tween(duration, delay, k => rt.position = Vector3.Lerp(from, to, k)));
    }

    /// <summary>
    /// Counts a text's number from `from` up to `to`.
    /// </summary>
    public void TransFontNum(Text t, float from, int to, float duration, float delay)
    {
        StartCoroutine(Tween(duration, delay, k => t.text = ((int)Mathf.Lerp(from, to, k)).ToString()));
    }

    /// <summary>
    /// Pops the tip box in: scale from 0.3 to one over 0.2 s.
    /// </summary>
    public void TipViewAni(RectTransform ui)
    {
        StartCoroutine(Tween(0.2f, 0f, k => ui.localScale = Vector3.Lerp(Vector3.one * 0.3f, Vector3.one, k)));
    }

    /// <summary>
    /// Calls step with the fraction 0..1 of the time once a frame after the delay, ending on 1.
    /// </summary>
    IEnumerator Tween(float duration, float delay, System.Action<float> step)
    {
        if (delay > 0)
        {
            yield return new WaitForSeconds(delay);
        }
        float timer = 0f;
        while (timer < duration)
        {
            step(timer / duration);
            yield return null;
            timer += Time.deltaTime;
        }
        step(1f);
    }
}

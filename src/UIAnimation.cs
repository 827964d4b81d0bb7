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
        StartCoroutine(FontSize(t, from, to, duration, delay));
    }

    /// <summary>
    /// Moves a UI element's position from `from` to `to`.
    /// </summary>
    public void TransfromPosition(RectTransform rt, Vector3 from, Vector3 to, float duration, float delay)
    {
        StartCoroutine(Position(rt, from, to, duration, delay));
    }

    /// <summary>
    /// Counts a text's number from `from` up to `to`.
    /// </summary>
    public void TransFontNum(Text t, float from, int to, float duration, float delay)
    {
        StartCoroutine(FontNum(t, from, to, duration, delay));
    }

    /// <summary>
    /// Pops the tip box in: scale from 0.3 to one over 0.2 s.
    /// </summary>
    public void TipViewAni(RectTransform ui)
    {
        StartCoroutine(Scale(ui, Vector3.one * 0.3f, Vector3.one, 0.2f));
    }

    IEnumerator FontSize(Text t, float from, int to, float duration, float delay)
    {
        if (delay > 0)
        {
            yield return new WaitForSeconds(delay);
        }
        float timer = 0f;
        while (timer < duration)
        {
            t.fontSize = Mathf.RoundToInt(Mathf.Lerp(from, to, timer / duration));
            yield return null;
            timer += Time.deltaTime;
        }
        t.fontSize = to;
    }

    IEnumerator Position(RectTransform rt, Vector3 from, Vector3 to, float duration, float delay)
    {
        if (delay > 0)
        {
            yield return new WaitForSeconds(delay);
        }
        float timer = 0f;
        while (timer < duration)
        {
            rt.position = Vector3.Lerp(from, to, timer / duration);
            yield return null;
            timer += Time.deltaTime;
        }
        rt.position = to;
    }

    IEnumerator FontNum(Text t, float from, int to, float duration, float delay)
    {
        if (delay > 0)
        {
            yield return new WaitForSeconds(delay);
        }
        float timer = 0f;
        while (timer < duration)
        {
            t.text = ((int)Mathf.Lerp(from, to, timer / duration)).ToString();
            yield return null;
            timer += Time.deltaTime;
        }
        t.text = to.ToString();
    }

    IEnumerator Scale(RectTransform rt, Vector3 from, Vector3 to, float duration)
    {
        float timer = 0f;
        while (timer < duration)
        {
            rt.localScale = Vector3.Lerp(from, to, timer / duration);
            yield return null;
            timer += Time.deltaTime;
        }
        rt.localScale = to;
    }
}

using UnityEngine;

/// <summary>
/// Payload of ViewEvent.ChangeColor: the colour to preview and its name.
/// </summary>
public class ColorArgs
{
    public Color color;

    public string colorName;
}

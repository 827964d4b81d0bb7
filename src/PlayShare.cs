using UnityEngine;

/// <summary>
/// Sits on a car model. The cars screen paints bodyMaterial to preview and apply colours.
/// </summary>
public class PlayShare : MonoBehaviour
{
    // 车身材质
    public Material bodyMaterial;
}

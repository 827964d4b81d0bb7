using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Sits on the map screen's loading overlay, which starts hidden. Showing the overlay loads the
/// race scene for the current map's scene and weather, e.g. "Play21" for scene 2 at dusk.
/// </summary>
public class LoadingScene : MonoBehaviour
{
    void OnEnable()
    {
        SceneManager.LoadScene("Play" + MapManager.Instance.currentMap.sceneId + MapManager.Instance.currentMap.weather);
    }
}

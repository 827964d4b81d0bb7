using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The race HUD: time, speed, gear, distance and its bar, score, high-speed badge, targets and
/// cards, near misses, the pass indicator and the last-ten-seconds overlay.
/// </summary>
public class GameInfoView : ViewMono
{
    [HideInInspector]
    public Text txtScore;
    [HideInInspector]
    public Text txtHighSpeed;
    [HideInInspector]
    public Image imgHighSpeed;

    protected override void Awake()
    {
        base.Awake();
        txtScore = TextDict["txtScore"];
        txtHighSpeed = TextDict["txtHighSpeed"];
        imgHighSpeed = ImgDict["imgHighSpeed"];
        gameObject.AddComponent<GameInfoViewPresenter>();
    }
}

/*
 * Drives the race HUD with values that GameMgr pushes in. InitTargetYGB must run first: it stores
 * the collect targets, picks which goal widgets are visible and writes the target line. After
 * that, UpdateYGB, UpdateInfo, UpdateMiss and UpdateImgDis refresh the counters during the race.
 * ShowPass and BeforeTen switch the temporary indicators on and off.
 */
using UnityEngine;

/// <summary>
/// Fills the race HUD for GameMgr. Only the current goal's widgets show: the cards for Prop, the
/// distance bar for Distance, the misses left for Miss.
/// </summary>
public class GameInfoViewPresenter : ViewPresenterMono<GameInfoViewPresenter, GameInfoView>
{
    // Blinks the time in the last ten seconds.
    public TimeBlink timeBlink;

    /// <summary>
    /// Targets kept from InitTargetYGB so each UpdateYGB call can print progress as "count/target".
    /// </summary>
    int targetYellow;
    int targetGreen;
    int targetBlue;

    protected override void InitPanel()
    {
        base.InitPanel();
        // The TimeBlink sits on the time text itself. BeforeTen only enables or disables it.
        timeBlink = ViewComponent.TextDict["txtTime"].GetComponent<TimeBlink>();
    }

    public void UpdateTime(int time)
    {
        // ENDLESS has no time limit.
        ViewComponent.TextDict["txtTime"].text = MapManager.Instance.currentMap.gameMode == Map.GameMode.ENDLESS ? "--" : time.ToString();
    }

    public void InitTargetYGB(int yellow, int green, int blue, int miss)
    {
        targetYellow = yellow;
        targetGreen = green;
        targetBlue = blue;
        ViewComponent.ImgDict["imgProps"].gameObject.SetActive(GameMgr.Instance.isProp);
        ViewComponent.ImgDict["imgDis"].gameObject.SetActive(GameMgr.Instance.isDis);
        ViewComponent.TextDict["txtMissLeft"].gameObject.SetActive(GameMgr.Instance.isMiss);
        // Resets the counters, the misses left and the distance bar. Passing a target of 1 gives
        // an empty bar without dividing by zero.
        UpdateYGB(0, 0, 0);
        UpdateMiss(miss);
        UpdateImgDis(0, 1);

        string target;
        // When several goal flags are set, Prop wins over Distance and Distance over Miss. With
        // none set, the line shows the mode name.
        if (GameMgr.Instance.isProp)
        {
            target = "COLLECT " + yellow + " YELLOW " + green + " GREEN " + blue + " BLUE";
        }
        else if (GameMgr.Instance.isDis)
        {
            target = "DRIVE " + GameMgr.Instance.targetDistance + " m";
        }
        else if (GameMgr.Instance.isMiss)
        {
            target = miss + " NEAR MISSES";
        }
        else
        {
            target = MapManager.Instance.currentMap.gameMode.ToString();
        }
        ViewComponent.TextDict["txtTarget"].text = target;
    }

    public void UpdateYGB(int yellow, int green, int blue)
    {
        ViewComponent.TextDict["txtYellow"].text = yellow + "/" + targetYellow;
        ViewComponent.TextDict["txtGreen"].text = green + "/" + targetGreen;
        ViewComponent.TextDict["txtBlue"].text = blue + "/" + targetBlue;
    }

    public void UpdateInfo(float speed, int gear, float distance)
    {
        ViewComponent.TextDict["txtSpeed"].text = (int)speed + " km/h";
        ViewComponent.TextDict["txtGear"].text = gear.ToString();
        ViewComponent.TextDict["txtDistance"].text = (int)distance + " m";
        ViewComponent.TextDict["txtMiss"].text = GameMgr.Instance.miss.ToString();
    }

    public void UpdateImgDis(float dis, float target)
    {
        // The fill is clamped to 0–1, so 1500 m driven of a 1000 m target shows a full bar rather
        // than overflowing.
        ViewComponent.ImgDict["imgDis"].fillAmount = Mathf.Clamp01(dis / target);
    }

    /// <summary>
    /// Shows the near-miss arrow on the side the car was passed for a second.
    /// </summary>
    public void ShowPass(bool right)
    {
        ViewComponent.ImgDict["imgPassRight"].gameObject.SetActive(right);
        ViewComponent.ImgDict["imgPassLeft"].gameObject.SetActive(!right);
        // CancelInvoke drops every pending invoke on this component. A second near miss within the
        // second therefore restarts the one-second timer instead of being hidden early by the
        // first.
        CancelInvoke();
        Invoke("HidePass", 1f);
    }

    void HidePass()
    {
        ViewComponent.ImgDict["imgPassRight"].gameObject.SetActive(false);
        ViewComponent.ImgDict["imgPassLeft"].gameObject.SetActive(false);
    }

    public void UpdateMiss(int left)
    {
        // Once the count goes negative, it is shown as 0.
        ViewComponent.TextDict["txtMissLeft"].text = Mathf.Max(0, left).ToString();
    }

    public void BeforeTen(bool b)
    {
        timeBlink.enabled = b;
    }
}

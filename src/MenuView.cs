/*
 * Main menu view. Awake picks how the parent canvas scales by comparing the screen's aspect ratio
 * with 854 by 480, and Start attaches a MenuViewPresenter. InitPanel resets the time scale, and
 * HandButton turns clicks into ViewEvent messages that carry no argument.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;



public class MenuView : ViewMono
{

    public const string btnMore = "btnMore";
    public const string btnPlay = "btnPlay";
    public const string btnExit = "btnExit";
    public const string btnRate = "btnRate";
    public const string btnShare = "btnShare";
    public const string btnRank = "btnRank";
    public const string btnLevel = "btnLevel";
    public const string btnSet = "btnSet";
    public const string btnGetFree = "btnGetFree";
    public const string txtTickets = "txtTickets";
    /// <summary>
    /// Screens narrower than 854:480 (about 1.78) scale to width, and all others scale to height. A
    /// 4:3 screen gives 1.33, so deviceDivide becomes about 1.33 and matchWidthOrHeight is set to
    /// 0. A 2340x1080 screen gives 2.17, so deviceDivide stays 0 and matchWidthOrHeight is set to
    /// 1. The parent must carry a CanvasScaler.
    /// </summary>
    protected override void Awake()
    {
        base.Awake();
        float targetWidth = 854f;
        float targetHeight = 480f;

        float deviceWidth = 0f;
        float deviceHeight = 0f;
        float deviceDivide = 0;

        deviceWidth = Screen.width;
        deviceHeight = Screen.height;
        float gameDivide = targetWidth / targetHeight;

        float deviceProportion = deviceWidth / deviceHeight;
        if (deviceProportion < gameDivide)
        {
            deviceDivide = gameDivide / deviceProportion;
        }
        CanvasScaler scaler = this.transform.parent.GetComponent<CanvasScaler>();
        if (deviceDivide == 0)
        {
            scaler.matchWidthOrHeight = 1;
        }
        else
        {
            scaler.matchWidthOrHeight = 0;
        }

    }
    void Start()
    {
        this.gameObject.AddComponent<MenuViewPresenter>();
    }

    protected override void InitPanel()
    {
        base.InitPanel();

        // Game time runs at normal speed once this panel initializes, whatever the time scale was
        // set to before.
        Time.timeScale = 1;
    }

    /// <summary>
    /// No click sound is played here. Play also hides this view's object after sending Next.
    /// </summary>
    override protected bool HandButton(GameObject btn)
    {
        if (base.HandButton(btn))
        {
            return true;
        }
        switch (btn.name)
        {
            case btnMore:
                OnSendMessage(ViewEvent.MoreGame, null);
                break;
            case btnPlay:
                OnSendMessage(ViewEvent.Next, null);
                ViewObject.SetActive(false);
                break;
            case btnExit:
                OnSendMessage(ViewEvent.Exit, null);
                break;
            case btnRate:
                OnSendMessage(ViewEvent.Rate, null);
                break;
            case btnShare:
                OnSendMessage(ViewEvent.Share, null);
                break;
            case btnRank:
                OnSendMessage(ViewEvent.Rank, null);
                break;
            case btnLevel:
                OnSendMessage(ViewEvent.Level, null);
                break;
            case btnSet:
                OnSendMessage(ViewEvent.Set, null);
                break;
            case btnGetFree:
                OnSendMessage(ViewEvent.FreeCoins, null);
                break;
            case "btnGame1":
                OnSendMessage(ViewEvent.Game1, null);
                break;
            case "btnGame2":
                OnSendMessage(ViewEvent.Game2, null);
                break;
        }
        return true;
    }
}

using UnityEngine;

/// <summary>
/// Exit panel: yes quits, no hides it. Opened from More games it shows only the game links.
/// </summary>
public class ShareView : ViewMono
{
    protected override void Awake()
    {
        base.Awake();
        gameObject.AddComponent<ShareViewPresenter>();
    }

    protected override bool HandButton(GameObject btn)
    {
        if (base.HandButton(btn)) return true;
        // Only the game links reach the presenter, which throws on any other event.
        switch (btn.name)
        {
            case "btnYes":
                Application.Quit();
                break;
            case "btnNo":
                HidePanel();
                break;
            case "btnClose":
                HidePanel();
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

    /// <summary>
    /// Every open shows the exit question again, so a panel last opened from More games still
    /// asks on Exit.
    /// </summary>
    public override void ShowPanel()
    {
        base.ShowPanel();
        TextDict["txtExit"].gameObject.SetActive(true);
        SetButtonActive("btnYes", true);
        SetButtonActive("btnNo", true);
    }

    // 隐藏是否按钮
    public void HideYesNo()
    {
        TextDict["txtExit"].gameObject.SetActive(false);
        SetButtonActive("btnYes", false);
        SetButtonActive("btnNo", false);
    }
}

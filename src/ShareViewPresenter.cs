/*
 * Exit or more-games panel whose two buttons open store pages; ShowPanelAndMore opens it without
 * the yes/no buttons.
 */
using System;

public class ShareViewPresenter : ViewPresenterMono<ShareViewPresenter, ShareView>
{
    private ShareView shareView;

    protected override void InitPanel()
    {
        base.InitPanel();
        // Cached here so ShowPanelAndMore can call HideYesNo.
        shareView = ViewComponent;
    }

    public void ShowPanelAndMore()
    {
        ShowPanel();

        shareView.HideYesNo();
    }

    protected override void Execute(ViewEvent ve, object o)
    {
        switch (ve)
        {
            case ViewEvent.Game1:
                GameManager.OpenDownload("com.example.game.one");
                break;
            case ViewEvent.Game2:
                GameManager.OpenDownload("com.example.game.two");
                break;
            default:
                // Any other event throws, so the click sound does not play for it.
                throw new ArgumentOutOfRangeException();
        }

        SoundManager.Instance.PlayAudio(MusicName.click);
    }
}

/// <summary>
/// Promotion panel that opens a store page for one of three games, chosen by the index in the event
/// argument, and stops showing itself after three requests.
/// </summary>
public class PopularizeViewPresenter : ViewPresenterMono<PopularizeViewPresenter, PopularizeView>
{
    protected override void Execute(ViewEvent ve, object o)
    {
        switch (ve)
        {
            case ViewEvent.Game3:
                OpenDownLoad((int) o);
                break;
        }
    }

    private void OpenDownLoad(int index)
    {
        switch (index)
        {
            case 0:
                GameManager.OpenDownload("com.example.game.one");
                break;
            case 1:
                GameManager.OpenDownload("com.example.game.two");
                break;
            case 2:
                GameManager.OpenDownload("com.example.game.three");
                break;
        }
    }

    /// <summary>
    /// popularizeCount rises even on refused calls: calls 1 to 3 show the panel, and the fourth and
    /// later return early.
    /// </summary>
    public override void ShowPanel()
    {
        GameMgr.Instance.popularizeCount++;
        if (GameMgr.Instance.popularizeCount>3)
        {
            return;
        }

        base.ShowPanel();
    }
}

/// <summary>
/// Shop panel that turns each free-reward button into a GameManager.GetFreeCoint request, first
/// storing the matching FreeGetType in GameMgr.Instance.freeGt; other events are ignored and play
/// no sound.
/// </summary>
public class ShopViewPresenter : ViewPresenterMono<ShopViewPresenter, ShopView>
{
    protected override void Execute(ViewEvent ve, object o)
    {
        switch (ve)
        {
            case ViewEvent.FreeCoins:
                GameMgr.Instance.freeGt = FreeGetType.FreeCoins;
                GameManager.GetFreeCoint();
                break;
            case ViewEvent.FreeTickets:
                GameMgr.Instance.freeGt = FreeGetType.FreeTickets;
                GameManager.GetFreeCoint();
                break;
                
            case ViewEvent.FreeNos:
                GameMgr.Instance.freeGt = FreeGetType.FreeNos;
                GameManager.GetFreeCoint();
                break;
        }
    }
}

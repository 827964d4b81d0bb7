/// <summary>
/// Which reward a free-reward request grants, stored in GameMgr.Instance.freeGt before
/// GameManager.GetFreeCoint.
/// </summary>
public enum FreeGetType
{
    FreeTickets,
    FreeCoins,
    FreeNos
}

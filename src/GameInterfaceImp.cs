/*
 * Pays out the reward selected by GameMgr.Instance.freeGt whenever AddCoins is called. The amounts
 * are fixed, and after each payout a tip message is shown and the views that display that resource
 * are refreshed.
 */
using UnityEngine.SceneManagement;

public class GameInterfaceImp : GameInterface
{
	public override void AddCoins(int coins)
	{
		// Outside the Garage scene only FreeNos pays out, and it refreshes the game view instead
		// of the garage views.
		if (SceneManager.GetActiveScene().name != "Garage")
		{
			if (GameMgr.Instance.freeGt == FreeGetType.FreeNos)
			{
				PlayerManager.Instance.AddNos(3);
				ViewPresenterMono<TipViewPresenter, TipView>.Instance.UpdateTipMessage("Got " + 3 + " nos");
				ViewPresenterMono<GameViewPresenter, GameView>.Instance.UpdateFullNum();
			}
			// Outside the Garage, any reward type other than FreeNos ends here without a payout.
			return;
		}
		if (GameMgr.Instance.freeGt == FreeGetType.FreeCoins)
		{
			PlayerManager.Instance.AddCoins(2000);
			ViewPresenterMono<TipViewPresenter, TipView>.Instance.UpdateTipMessage("Got " + 2000 + " Coins.");
			ViewPresenterMono<CarsViewPresenter, CarsView>.Instance.UpdateCoin();
			ViewPresenterMono<MapViewPresenter, MapView>.Instance.UpdateCoins();
			return;
		}
		if (GameMgr.Instance.freeGt == FreeGetType.FreeTickets)
		{
			PlayerManager.Instance.AddTickets(1);
			ViewPresenterMono<TipViewPresenter, TipView>.Instance.UpdateTipMessage("Got " + 1 + " Ticket.");
			ViewPresenterMono<CarsViewPresenter, CarsView>.Instance.UpdateTickets();
			ViewPresenterMono<MapViewPresenter, MapView>.Instance.UpdateTicketsAndNos();
			return;
		}
		if (GameMgr.Instance.freeGt == FreeGetType.FreeNos)
		{
			PlayerManager.Instance.AddNos(3);
			ViewPresenterMono<TipViewPresenter, TipView>.Instance.UpdateTipMessage("Got " + 3 + " nos");
			// The nos branch uses the same refresh calls as the ticket branch.
			ViewPresenterMono<CarsViewPresenter, CarsView>.Instance.UpdateTickets();
			ViewPresenterMono<MapViewPresenter, MapView>.Instance.UpdateTicketsAndNos();
		}
	}
}

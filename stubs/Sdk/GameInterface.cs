// Stand-in for the studio's ads/store SDK (not its code): the callback interface the game
// registers; the SDK calls AddCoins when a rewarded ad has been watched. Nothing is sold.
public class GameInterface
{
	internal static GameInterface registered;

	public void SetInterface(GameInterface gameInterface) { registered = gameInterface; }

	public virtual void AddCoins(int coins) { }
}

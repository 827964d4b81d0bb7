/*
 * Sets up the game once: the first instance stores itself in the static field, installs the
 * interface implementation and creates each manager whose Instance is still null.
 */
using UnityEngine;

public class GameContext : MonoBehaviour
{
	public static GameContext gameContext;

	public PlayShare[] prefabs;

	public GameObject[] ais;

	private void Awake()
	{
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		// Any later copy destroys its own GameObject and returns, so the setup below runs only for
		// the first instance.
		if (gameContext)
		{
			Object.Destroy(gameObject);
			return;
		}
		gameContext = this;
		GameManager.SetPackage("com.racing.moto.fever.iracing");
		GameInterface gameInterface = new GameInterfaceImp();
		gameInterface.SetInterface(gameInterface);
		if (CarManager.Instance == null)
		{
			// Sized by the number of entries in prefabs.
			new CarManager(gameContext.prefabs.Length);
		}
		if (PlayerManager.Instance == null)
		{
			new PlayerManager();
		}
		if (SetManager.Instance == null)
		{
			new SetManager();
		}
		if (MapManager.Instance == null)
		{
			new MapManager();
		}
		if (GameMgr.Instance == null)
		{
			new GameMgr();
		}
		if (ResManager.Instance == null)
		{
			new ResManager();
		}
		Time.timeScale = 1f;
	}
}

/*
 * Presents the start menu. InitPanel marks the game state as HOME and shows the panel. Execute
 * maps the menu buttons to GameManager calls or to other panels, then plays a click.
 */
using UnityEngine.SceneManagement;

public class MenuViewPresenter : ViewPresenterMono<MenuViewPresenter, MenuView>
{


    protected override void InitPanel()
    {
        base.InitPanel();
        GameMgr.Instance.GameState = GameState.HOME;
        ShowPanel();
    }

    /// <summary>
    /// When GameMgr.Instance.menuBack is false, the menu itself stays hidden and the car panel
    /// opens instead; GameManager.GameStart runs in both cases.
    /// </summary>
    public override void ShowPanel()
    {
        if (!GameMgr.Instance.menuBack)
        {
            CarsViewPresenter.Instance.ShowPanel();
        }
        else
        {
            base.ShowPanel();
        }
        GameManager.GameStart();
    }

    protected override void Execute(ViewEvent ve, object o)
    {
        switch (ve)
        {
            case ViewEvent.Exit:
                // ExitGame receives the share panel's opener as a callback; MoreGame passes the
                // variant that also hides the yes/no buttons.
                GameManager.ExitGame(ShareViewPresenter.Instance.ShowPanel);
                break;
            case ViewEvent.MoreGame:
                GameManager.ExitGame(ShareViewPresenter.Instance.ShowPanelAndMore);
                break;
            case ViewEvent.Next:
                CarsViewPresenter.Instance.ShowPanel();
                break;
            case ViewEvent.Rate:
                GameManager.RateGame();
                break;
            case ViewEvent.Share:
                GameManager.ShareOther();
                break;
            case ViewEvent.Rank:
                GameManager.ShowLeaderboardsRequested(PlayerManager.Instance.MapLevel, 1);
                break;
            case ViewEvent.Level:
                GameManager.ShowAchievementsRequested(PlayerManager.Instance.MapLevel);
                break;
            case ViewEvent.Set:
                SetViewPresenter.Instance.ShowSetting();
                break;
            case ViewEvent.FreeCoins:
                // Marks the shared free-reward request as coins before starting it.
                GameMgr.Instance.freeGt = FreeGetType.FreeCoins;
                GameManager.GetFreeCoint();
                break;
            case ViewEvent.Game1:
                GameManager.OpenDownload("com.example.game.one");
                break;
            case ViewEvent.Game2:
                GameManager.OpenDownload("com.example.game.two");
                break;
        }

        SoundManager.Instance.PlayAudio(MusicName.click);
    }
}

/*
 * Handles the end-of-race panel. Execute routes its buttons, and Show and ShowPanel open the panel
 * and offer the rate prompt. LoadNext loads the next race scene, or the first scene after the last
 * map.
 */
using UnityEngine.SceneManagement;

public class OverViewPresenter : ViewPresenterMono<OverViewPresenter, OverView>
{
    protected override void Execute(ViewEvent ve, object o)
    {
        switch (ve)
        {
            case ViewEvent.Next:
                LoadNext();
                break;
            case ViewEvent.Restart:
                // The countdown and car audio are turned back on and the load overlay shown before
                // ReStartGame is called.
                GamePlay.Instance.countDown.enabled = true;
                GameMgr.Instance.lineCarControl.lineCarAudio.source.enabled = true;
                ViewComponent.load.gameObject.SetActive(true);
                GameMgr.Instance.ReStartGame();
                break;
            case ViewEvent.FreeCoins:
                GameMgr.Instance.freeGt = FreeGetType.FreeCoins;
                GameManager.GetFreeCoint();
                break;
            case ViewEvent.Rank:
                GameManager.ShowLeaderboardsRequested(PlayerManager.Instance.MapLevel, 1);
                break;
            case ViewEvent.Achievement:
                GameManager.ShowAchievementsRequested(PlayerManager.Instance.MapLevel);
                break;
            
            case ViewEvent.Game1:
                GameManager.OpenDownload("com.example.game.one");
                break;
            case ViewEvent.Game2:
                GameManager.OpenDownload("com.example.game.two");
                break;
            case ViewEvent.Rate:
                GameManager.RateGame();
                break;
            case ViewEvent.Share:
                GameManager.ShareOther();
                break;
        }
    }


    public void UpdateOverInfo(OverArgs oa)
    {
        ViewComponent.UpdateOverInfo(oa);
    }

    /// <summary>
    /// RateNum is shared by Show and ShowPanel and grows by one per prompt, so the rate image is
    /// turned on for the first two openings across both methods. From RateNum 2 on it is not turned
    /// on here.
    /// </summary>
    public void Show(bool isWin, bool isTimeOver = false)
    {
        if (SetManager.Instance.RateNum < 2)
        {
            ViewComponent.imgRate.gameObject.SetActive(true);
            SetManager.Instance.RateNum++;
        }
        ViewComponent.Show(isWin, isTimeOver);
    }

    public override void ShowPanel()
    {
        base.ShowPanel();
        if (SetManager.Instance.RateNum < 2)
        {
            ViewComponent.imgRate.gameObject.SetActive(true);
            SetManager.Instance.RateNum++;
        }
    }

  

    private void LoadNext()
    {
        ViewComponent.load.gameObject.SetActive(true);

        // For a map that is not last in mapList, the scene name is built from the current map:
        // sceneId 2 and weather 1 load "Play21". The last map loads build index 0.
        if (MapManager.Instance.currentMap.Id < MapManager.Instance.mapList.Count - 1)
        {
            SceneManager.LoadScene("Play" + MapManager.Instance.currentMap.sceneId +
                                   MapManager.Instance.currentMap.weather);
        }
        else
        {
            SceneManager.LoadScene(0);
        }
    }
}

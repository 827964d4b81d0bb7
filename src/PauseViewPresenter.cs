/*
 * Runs the in-race pause panel. ShowPanel switches GameMgr to PAUSE, calls GamePause(false) and
 * reapplies the stored controller, mirror, sound and camera settings to the view. ResumeGame
 * returns to the game panel with GamePause(true). Execute turns buttons into settings stored on
 * SetManager.Instance, scene loads, nos purchases or free-reward requests, then plays a click.
 * Camera and controller choices go through SetDefCamera and SetDefController, which forward to
 * GameMgr and InputSystem.
 */
using UnityEngine.SceneManagement;

public class PauseViewPresenter : ViewPresenterMono<PauseViewPresenter, PauseView>
{
    protected override void Execute(ViewEvent ve, object o)
    {
        switch (ve)
        {
            case ViewEvent.LoadScene:
                // 0 goes to the menu through ExitMenu with LoadMenu as its callback. Any other
                // value shows an interstitial through Ads.ads and restarts through LoadRestart.
                if ((int) o == 0)
                {
                    GameManager.ExitMenu(LoadMenu);

                }
                else
                {
                    Ads.ads.showAdMobInterstitialOnly(LoadRestart);
                }
                break;
            case ViewEvent.Resume:
                ResumeGame();
                break;
            case ViewEvent.Sound:
                // Mute is toggled, then the view is redrawn from the new value.
                SetManager.Instance.SoundMute = !SetManager.Instance.SoundMute;
                ViewComponent.UpdateSound(SetManager.Instance.SoundMute);

                break;
            case ViewEvent.Mirrors:
                SetManager.Instance.UseMirrors = !SetManager.Instance.UseMirrors;
                ViewComponent.UpdateMirrors(SetManager.Instance.UseMirrors);
                // Unlike sound, the mirror setting is also applied to the game through
                // SetUseMirrors.
                SetManager.Instance.SetUseMirrors(SetManager.Instance.UseMirrors);
                break;
            case ViewEvent.CameraChange:
                // The chosen index is stored on SetManager and applied at once.
                int cameratype = (int) o;
                SetManager.Instance.CameraType = cameratype;
                SetDefCamera(cameratype);
                break;
            case ViewEvent.ControlChange:
                // Only the stored ControlType changes here; SetDefController reads it back.
                SetManager.Instance.ControlType = (int) o;
                SetDefController();
                break;
            case ViewEvent.Game1:
                GameManager.OpenDownload("com.example.game.one");
                break;
            case ViewEvent.Game2:
                GameManager.OpenDownload("com.example.game.two");
                break;
            case ViewEvent.Rank:
                GameManager.ShowLeaderboardsRequested(PlayerManager.Instance.MapLevel, 1);
                break;
            case ViewEvent.Level:
                GameManager.ShowAchievementsRequested(PlayerManager.Instance.MapLevel);
                break;
            case ViewEvent.BuyNos:
                BuyNos((int) o);
                break;
            
            case ViewEvent.FreeNos:
                // The same free-reward request as in the shop, marked as nos through freeGt.
                GameMgr.Instance.freeGt = FreeGetType.FreeNos;
                GameManager.GetFreeCoint();
                break;
            
        }

        SoundManager.Instance.PlayAudio(MusicName.click);
    }

    private void LoadScene(bool b)
    {
        if (b)
        {
            SceneManager.LoadScene(GameMgr.Instance.garageName);
        }
        else
        {
            SceneManager.LoadScene(SceneManager.GetActiveScene().name);
        }
        
    }


    void LoadMenu()
    {
        SceneManager.LoadScene(0);
    }

    /// <summary>
    /// The load overlay is turned on before the active scene is reloaded by name.
    /// </summary>
    void LoadRestart()
    {
        ViewComponent.load.gameObject.SetActive(true);
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }

    /// <summary>
    /// Turns the countdown and car audio back on, then swaps back to the game panel.
    /// GamePause(true) pairs with the GamePause(false) in ShowPanel.
    /// </summary>
    void ResumeGame()
    {
        GamePlay.Instance.countDown.enabled = true;

        GameMgr.Instance.lineCarControl.lineCarAudio.source.enabled = true;
        HidePanel();
        GameViewPresenter.Instance.ShowPanel();
        GameMgr.Instance.GamePause(true);
    }

    /// <summary>
    /// Values 0 to 3 move the camera parent. Any other value skips SetCameraParent but is still
    /// stored in currentCameraParentIndex, which ShowPanel copies into the camera dropdown.
    /// </summary>
    public void SetDefCamera(int ty)
    {
        switch (ty)
        {
            case 0:
                GameMgr.Instance.SetCameraParent(0);
                break;
            case 1:
                GameMgr.Instance.SetCameraParent(1);
                break;
            case 2:
                GameMgr.Instance.SetCameraParent(2);
                break;
            case 3:
                GameMgr.Instance.SetCameraParent(3);
                break;
        }

        GameMgr.Instance.currentCameraParentIndex = ty;
    }

    /// <summary>
    /// ControlType 0, 1 and 2 select the tilt, button and wheel setups, which pass 0, 1 and 2 to
    /// SwitchController; wheelControl is true only for 2. Other values change nothing.
    /// </summary>
    public void SetDefController()
    {
        switch (SetManager.Instance.ControlType)
        {
            case 0:
                SetTiltController();
                break;
            case 1:
                SetButtonController();
                break;
            case 2:
                SetWheelController();
                break;
        }
    }

    private void SetMirrorsAndSound()
    {
        ViewComponent.UpdateSound(SetManager.Instance.SoundMute);
        ViewComponent.UpdateMirrors(SetManager.Instance.UseMirrors);
    }

    private void SetController(int ty)
    {
        InputSystem.inputSystem.SwitchController(ty);
    }

    private void SetTiltController()
    {
        GameMgr.Instance.lineCarControl.wheelControl = false;
        SetController(0);
    }

    private void SetWheelController()
    {
        GameMgr.Instance.lineCarControl.wheelControl = true;
        SetController(2);
    }

    private void SetButtonController()
    {
        GameMgr.Instance.lineCarControl.wheelControl = false;
        SetController(1);
    }

    /// <summary>
    /// Settings are reapplied each time the panel opens, and both dropdowns are set from the stored
    /// camera index and ControlType so they match the current state.
    /// </summary>
    public override void ShowPanel()
    {
        base.ShowPanel();
        GameMgr.Instance.GameState = GameState.PAUSE;
        GameMgr.Instance.GamePause(false);
        SetDefController();
        SetMirrorsAndSound();
        ViewComponent.dropCamera.value = GameMgr.Instance.currentCameraParentIndex;
        ViewComponent.dropControl.value = SetManager.Instance.ControlType;
    }

    /// <summary>
    /// Opens the full pause panel first, then the view's nos section.
    /// </summary>
    public void ShowNos()
    {
        ShowPanel();
        ViewComponent.ShowNos();
    }

    /// <summary>
    /// Packages 0, 1 and 2 cost 1000, 1800 and 3500 coins for 5, 10 and 20 nos. When GetCoins
    /// reports false only a tip is shown, and any other num does nothing.
    /// </summary>
    public void BuyNos(int num)
    {
        switch (num)
        {
            case 0:
                if (PlayerManager.Instance.GetCoins(1000))
                {
                        PlayerManager.Instance.AddNos(5);
                        TipViewPresenter.Instance.UpdateTipMessage("+ 5 nos");
                }
                else
                {
                    TipViewPresenter.Instance.UpdateTipMessage("not enough coins");
                }

                break;
            case 1:
                if (PlayerManager.Instance.GetCoins(1800))
                {
                        PlayerManager.Instance.AddNos(10);
                        TipViewPresenter.Instance.UpdateTipMessage("+ 10 nos");

                }
                else
                {
                    TipViewPresenter.Instance.UpdateTipMessage("not enough coins");
                }

                break;
            case 2:
                if (PlayerManager.Instance.GetCoins(3500))
                {
                        PlayerManager.Instance.AddNos(20);
                        TipViewPresenter.Instance.UpdateTipMessage("+ 20 nos");

                }
                else
                {
                    TipViewPresenter.Instance.UpdateTipMessage("not enough coins");
                }

                break;
        }
        
    }
}

/*
 * Turns in-game control events into driving input and car effects: steering, brake and throttle
 * set state on InputSystem.inputSystem, while nitro, light, camera and pause go through GameMgr
 * and GameManager. Each case reads o as a bool, the pressed or released state of its control.
 */
using UnityEngine;

/// <summary>
/// 游戏界面管理器
/// </summary>
public class GameViewPresenter : ViewPresenterMono<GameViewPresenter, GameView> {

    /// <summary>
    /// 处理事件
    /// </summary>
    protected override void Execute(ViewEvent ve, object o) {
        // 游戏设置
        switch (ve) {
            case ViewEvent.Left:
                UseLeftController((bool)o);

                break;
            case ViewEvent.Right:
                UseRightController((bool)o);

                break;
            case ViewEvent.Brake:
                SetBrakeState((bool)o);
                break;
            case ViewEvent.Throttle:
                SetThrottle((bool)o);
                break;
            case ViewEvent.Pause:
                //  暂停游戏
                HidePanel();
                // Pause hides this panel and hands the pause panel's ShowPanel to GamePause as a
                // callback, so showing the pause panel is left to GamePause.
                GameManager.GamePause(ViewPresenterMono<PauseViewPresenter, PauseView>.Instance.ShowPanel);
                break;
            case ViewEvent.Full:
                
                UseFull((bool)o);
                break;
            case ViewEvent.Horn:
                // Only the press toggles the car light, but the horn sound plays on both press and
                // release.
                if ((bool)o) {
                    GameMgr.Instance.lineCarControl.carLight.SetActive(!GameMgr.Instance.lineCarControl.carLight.activeSelf);

                }
                SoundManager.Instance.PlayAudio(MusicName.Car_Horn2);
                break;
            case ViewEvent.CameraChange:
                if ((bool)o) {

                    GameMgr.Instance.SetCameraParent();


                }
                SoundManager.Instance.PlayAudio(MusicName.click);
                break;
        }
    }


    private void UseFull(bool flag) {
        // Nitro starts only on a press while none is running. GetNos takes one Nos, and if none
        // can be taken the pause panel's Nos prompt shows instead.
        if (flag && !GameMgr.Instance.useFull) {
            if (PlayerManager.Instance.GetNos(1)) {
                GameMgr.Instance.useFull = flag;
                GameMgr.Instance.CarFull(flag);
                UpdateFullNum();

            } else {
                ViewPresenterMono<PauseViewPresenter,PauseView>.Instance.ShowNos();
            }
        }
    }


    /// <summary>
    /// 摇杆右边操作
    /// </summary>
    private void UseRightController(bool flag) {

        InputSystem.inputSystem.right = flag;

    }


    /// <summary>
    /// 摇杆左边操作
    /// </summary>
    private void UseLeftController(bool flag) {

        InputSystem.inputSystem.left = flag;

    }


    public void SetBrakeState(bool flag) {

        InputSystem.inputSystem.Brake(flag);

    }

    public void SetThrottle(bool flag) {
        InputSystem.inputSystem.Accel(flag);
        // For cars the flame moves along z, to 0.4 while accelerating and 0.7 otherwise; on a
        // motorbike the flame is visible only while the throttle is held.
        if (!GameMgr.Instance.lineCarControl.isMoto) {
            GameMgr.Instance.lineCarControl.flame.transform.localPosition = flag ? new Vector3(0, 0, 0.4f) : new Vector3(0, 0, 0.7f);
        } else {
            GameMgr.Instance.lineCarControl.flame.gameObject.SetActive(flag);
        }
    }

    public override void ShowPanel() {
        base.ShowPanel();

        GameMgr.Instance.GameState = GameState.PLAY;

        // Restores normal time flow whenever this panel is shown.
        Time.timeScale = 1.0f;

        UpdateFullNum();
    }

    public void UpdateFull(float f) {
        ViewComponent.imgFull.fillAmount = f;
    }

    public void UpdateFullNum() {
        // Reads the label named txtNosNum from the view's dictionary; with 3 Nos it shows "x3".
        ViewComponent.TextDict["txtNosNum"].text = "x" + PlayerManager.Instance.player.Nos;
    }
}

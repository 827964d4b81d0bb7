/*
 * Pause and settings panel. Its buttons and its camera and control dropdowns are turned into
 * ViewEvents through OnSendMessage, while three sub-panels (imgContainer, imgSet and imgNos) are
 * swapped locally. Awake also sets the parent CanvasScaler to match width or height according to
 * screen aspect and attaches a PauseViewPresenter. UpdateMirrors and UpdateSound let callers set
 * the toggle button sprites.
 */
using UnityEngine;
using UnityEngine.UI;

public class PauseView : ViewMono
{
    public GameObject load;
    public Sprite On;
    public Sprite Off;

    private string imgContainer = "imgContainer";

    public Dropdown dropCamera;
    public Dropdown dropControl;

    protected override void Awake()
    {
        base.Awake();
        // A new DropdownEvent replaces each dropdown's onValueChanged, so listeners set on it in
        // the Inspector are dropped, and only DropCameraChange or DropControlChange receives the
        // selected index.
        Dropdown.DropdownEvent dropdownEventCamera = new Dropdown.DropdownEvent();
        dropCamera.onValueChanged = dropdownEventCamera;
        dropdownEventCamera.AddListener(DropCameraChange);

        Dropdown.DropdownEvent dropdownEventController = new Dropdown.DropdownEvent();
        dropControl.onValueChanged = dropdownEventController;
        dropdownEventController.AddListener(DropControlChange);

        float targetWidth = 854;
        float targetHeight = 480;
        float screenWidth = 0;
        float screenHeight = 0;
        float ratio = 0;
        screenWidth = Screen.width;
        screenHeight = Screen.height;
        // ratio serves only as a flag for screens narrower than 854:480 (about 1.779). A 4:3
        // screen (1.333) and even 1920x1080 (1.7778) count as narrower and match width; 2340x1080
        // (2.167) leaves ratio at 0 and matches height.
        float targetaspect = targetWidth / targetHeight;
        float currentaspect = screenWidth / screenHeight;
        if (currentaspect < targetaspect)
        {
            ratio = targetaspect / currentaspect;
        }
        // The parent must carry a CanvasScaler, or cs is null and the next assignment throws.
        CanvasScaler cs = transform.parent.GetComponent<CanvasScaler>();
        if (ratio == 0)
        {
            cs.matchWidthOrHeight = 1;
        }
        else
        {
            cs.matchWidthOrHeight = 0;
        }
        gameObject.AddComponent<PauseViewPresenter>();
    }

    protected override bool HandButton(GameObject btn)
    {
        // Base-handled buttons stop here. Scene loads and purchases pass their index (scene 0 or
        // 1, pack 0 to 2) as the message argument, and the method always returns true.
        if (base.HandButton(btn)) return true;
        switch (btn.name)
        {
            case "btnNosResume":
                OnSendMessage(ViewEvent.Resume, null);
                break;
            case "btnResume":
                OnSendMessage(ViewEvent.Resume, null);
                break;
            case "btnMenu":
                OnSendMessage(ViewEvent.LoadScene, 0);
                break;
            case "btnRestart":
                OnSendMessage(ViewEvent.LoadScene, 1);
                break;
            case "btnShowSet":
                ShowSet();
                break;
            case "btnMirrors":
                OnSendMessage(ViewEvent.Mirrors, null);
                break;
            case "btnSound":
                OnSendMessage(ViewEvent.Sound, null);
                break;
            case "btnClose"://关闭  
                BtnCloseSet();
                break;
            case "btnGame1":
                OnSendMessage(ViewEvent.Game1, null);
                break;
            case "btnGame2":
                OnSendMessage(ViewEvent.Game2, null);
                break;
            case "btnLevel":
                OnSendMessage(ViewEvent.Level, null);
                break;
            case "btnRank":
                OnSendMessage(ViewEvent.Rank, null);
                break;
            case "btnGetFreeNos":
                OnSendMessage(ViewEvent.FreeNos, null);
                break;
            case "btnNos0":
                OnSendMessage(ViewEvent.BuyNos, 0);
                break;
            case "btnNos1":
                OnSendMessage(ViewEvent.BuyNos, 1);
                break;
            case "btnNos2":
                OnSendMessage(ViewEvent.BuyNos, 2);
                break;
        }
        return true;

    }
    public void DropControlChange(int i)
    {
        OnSendMessage(ViewEvent.ControlChange, i);
    }
    public void DropCameraChange(int i)
    {
        OnSendMessage(ViewEvent.CameraChange, i);
    }
    public override void ShowPanel()
    {
        // Opens on the main container with the settings and Nos sub-panels hidden; ShowNos,
        // ShowSet and the close and resume handlers switch between the three.
        ViewObject.SetActive(true);
        ImgDict[imgContainer].gameObject.SetActive(true);
        ImgDict["imgSet"].gameObject.SetActive(false);
        ImgDict["imgNos"].gameObject.SetActive(false);

    }

    public void UpdateMirrors(bool b)
    {
        ButtonDict["btnMirrors"].image.sprite = (b) ? On : Off;
    }

    public void UpdateSound(bool b)
    {
        // Reversed from UpdateMirrors: true shows the Off sprite.
        ButtonDict["btnSound"].image.sprite = (b) ? Off : On;
    }

    public void ShowNos()
    {
        ImgDict[imgContainer].gameObject.SetActive(false);
        ImgDict["imgSet"].gameObject.SetActive(false);
        ImgDict["imgNos"].gameObject.SetActive(true);
    }

    public void btnNosResume()
    {
        ImgDict[imgContainer].gameObject.SetActive(true);
        ImgDict["imgNos"].gameObject.SetActive(false);
    }

    public void ShowSet()
    {
        ImgDict[imgContainer].gameObject.SetActive(false);
        ImgDict["imgSet"].gameObject.SetActive(true);
        ImgDict["imgNos"].gameObject.SetActive(false);
    }

    /// <summary>
    /// Returns from settings to the container without touching imgNos.
    /// </summary>
    public void BtnCloseSet()
    {
        ImgDict[imgContainer].gameObject.SetActive(true);
        ImgDict["imgSet"].gameObject.SetActive(false);
    }
}

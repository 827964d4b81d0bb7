using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Settings window: sound and mirror switches, camera and control choices. Each switch shows its
/// state by icon and by caption.
/// </summary>
public class SetView : ViewMono
{
    public Sprite On;
    public Sprite Off;

    public Dropdown dropCamera;
    public Dropdown dropControl;

    protected override void Awake()
    {
        base.Awake();
        // As in PauseView, the dropdowns send their index through new events.
        Dropdown.DropdownEvent dropdownEventCamera = new Dropdown.DropdownEvent();
        dropCamera.onValueChanged = dropdownEventCamera;
        dropdownEventCamera.AddListener(DropCameraChange);

        Dropdown.DropdownEvent dropdownEventController = new Dropdown.DropdownEvent();
        dropControl.onValueChanged = dropdownEventController;
        dropdownEventController.AddListener(DropControlChange);

        gameObject.AddComponent<SetViewPresenter>();
    }

    protected override bool HandButton(GameObject btn)
    {
        if (base.HandButton(btn)) return true;
        switch (btn.name)
        {
            case "btnSound":
                OnSendMessage(ViewEvent.Sound, null);
                break;
            case "btnMirrors":
                OnSendMessage(ViewEvent.Mirrors, null);
                break;
            case "btnClose":
                HidePanel();
                break;
        }
        return true;
    }

    // The caption under each dropdown shows the chosen option, as Unity's dropdown does.
    public void DropCameraChange(int i)
    {
        TextDict["txtCamera"].text = dropCamera.options[i].text;
        OnSendMessage(ViewEvent.CameraChange, i);
    }

    public void DropControlChange(int i)
    {
        TextDict["txtControl"].text = dropControl.options[i].text;
        OnSendMessage(ViewEvent.ControlChange, i);
    }

    // 显示设置窗口
    public void ShowSetWindow()
    {
        ShowPanel();
    }

    public void UpdateSound(bool muted)
    {
        ButtonDict["btnSound"].image.sprite = (muted) ? Off : On;
        TextDict["txtSound"].text = (muted) ? "SOUND OFF" : "SOUND ON";
    }

    public void UpdateMirrors(bool on)
    {
        ButtonDict["btnMirrors"].image.sprite = (on) ? On : Off;
        TextDict["txtMirrors"].text = (on) ? "MIRRORS ON" : "MIRRORS OFF";
    }
}

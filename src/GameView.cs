/*
 * Sets up the race control panel. Awake adds a GameViewPresenter, and InitPanel fits each hold
 * button with an EventTrigger whose press and release send the same ViewEvent carrying true and
 * then false. Only btnPause goes through the ordinary click path in HandButton.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// The race controls. The hold buttons send their event with true on pointer down and false on
/// pointer up; btnPause sends Pause.
/// </summary>
public class GameView : ViewMono
{
    public Image imgFull;

    protected override void Awake()
    {
        base.Awake();
        gameObject.AddComponent<GameViewPresenter>();
    }

    protected override void InitPanel()
    {
        AddHold("btnLeft", ViewEvent.Left);
        AddHold("btnRight", ViewEvent.Right);
        AddHold("btnBrake", ViewEvent.Brake);
        AddHold("btnThrottle", ViewEvent.Throttle);
        AddHold("btnFull", ViewEvent.Full);
        AddHold("btnHorn", ViewEvent.Horn);
        AddHold("btnCamera", ViewEvent.CameraChange);
    }

    void AddHold(string name, ViewEvent ve)
    {
        // A new EventTrigger is added on every call, so each hold button should be registered
        // once.
        EventTrigger trigger = ButtonDict[name].gameObject.AddComponent<EventTrigger>();
        EventTrigger.Entry down = new EventTrigger.Entry();
        down.eventID = EventTriggerType.PointerDown;
        // Both lambdas capture this call's ve, so each button keeps its own event.
        down.callback.AddListener((data) => { OnSendMessage(ve, true); });
        trigger.triggers.Add(down);
        EventTrigger.Entry up = new EventTrigger.Entry();
        up.eventID = EventTriggerType.PointerUp;
        up.callback.AddListener((data) => { OnSendMessage(ve, false); });
        trigger.triggers.Add(up);
    }

    protected override bool HandButton(GameObject btn)
    {
        // Presses the base class handles stop here; any other name returns true whether or not it
        // is btnPause.
        if (base.HandButton(btn)) return true;
        switch (btn.name)
        {
            case "btnPause":
                OnSendMessage(ViewEvent.Pause, null);
                break;
        }
        return true;
    }
}

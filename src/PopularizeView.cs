/*
 * Adds its presenter on wake and turns a press on any of the three link buttons into a Game3 event
 * carrying that link's index; the close button hides the panel.
 */
using UnityEngine;

/// <summary>
/// Panel with links to three other games.
/// </summary>
public class PopularizeView : ViewMono
{
    protected override void Awake()
    {
        base.Awake();
        gameObject.AddComponent<PopularizeViewPresenter>();
    }

    protected override bool HandButton(GameObject btn)
    {
        // Presses the base view handles stop here, and the method returns true on every path, so
        // even a button name the switch does not know counts as handled.
        if (base.HandButton(btn)) return true;
        switch (btn.name)
        {
            // The argument is the link index, 0 to 2.
            case "btnLink0":
                OnSendMessage(ViewEvent.Game3, 0);
                break;
            case "btnLink1":
                OnSendMessage(ViewEvent.Game3, 1);
                break;
            case "btnLink2":
                OnSendMessage(ViewEvent.Game3, 2);
                break;
            case "btnClose":
                HidePanel();
                break;
        }
        return true;
    }
}

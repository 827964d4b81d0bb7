/*
 * Shop panel that attaches a ShopViewPresenter and turns its three offer buttons into free coin,
 * ticket and Nos events, with btnResume hiding the panel.
 */
using UnityEngine;

public class ShopView : ViewMono {

	// Use this for initialization
    protected override void Awake() {
        base.Awake();
        gameObject.AddComponent<ShopViewPresenter>();
    }
	
    protected override bool HandButton(GameObject btn) {
        // base.HandButton is not called here, and unknown names fall through to return true.
        switch (btn.name) {
            case "btnNos0":
                OnSendMessage(ViewEvent.FreeCoins, null);
                break;
            case "btnNos1":
                OnSendMessage(ViewEvent.FreeTickets, null);
                break;
            case "btnNos2":
                OnSendMessage(ViewEvent.FreeNos, null);
                break;
            case "btnResume":
                HidePanel();
                break;
            default:
                break;
        }
        return true;
    }

   
}

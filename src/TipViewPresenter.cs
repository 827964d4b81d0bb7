using DG.Tweening;

public class TipViewPresenter : ViewPresenterMono<TipViewPresenter, TipView>
{
    /// <summary>
    /// Hiding first restarts the animation when a new tip arrives while one is still showing. Every
    /// tip hides again 0.5 seconds after the last one arrived.
    /// </summary>
    public void UpdateTipMessage(string message)
    {
        HidePanel();
        UIAnimation.Instance.TipViewAni(ViewComponent.ui);
        ViewComponent.UpdateTipMess(message);
        ShowPanel();
        CancelInvoke();
        // Invoke looks Hide up by name, so renaming Hide stops tips from hiding.
        Invoke("Hide", 0.5f);
    }

    void Hide()
    {
        HidePanel();
    }
}

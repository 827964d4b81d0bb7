using UnityEngine;

/// <summary>
/// Short message box. ui is the box the tip animation pops; the message goes to txtTip.
/// </summary>
public class TipView : ViewMono
{
    public RectTransform ui;

    protected override void Awake()
    {
        base.Awake();
        gameObject.AddComponent<TipViewPresenter>();
    }

    // 更新提示信息
    public void UpdateTipMess(string mess)
    {
        TextDict["txtTip"].text = mess;
    }
}

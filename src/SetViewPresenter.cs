/*
 * Handles settings-view messages by flipping or storing values on SetManager and refreshing the
 * view to match. ShowSetting opens the window and loads the stored settings into its controls.
 */
using DG.Tweening;
using UnityEngine;
using DG.Tweening.Core;
using UnityEngine.UI;

//设置视图展示
public class SetViewPresenter : ViewPresenterMono<SetViewPresenter,SetView>
{
	//处理消息
	protected override void Execute (ViewEvent ve,object o)
	{
		switch(ve){
		case ViewEvent.Sound:
			// The mute flag flips first, so the toggle and the PlayBGM call both run after the new
			// state is stored.
			SetManager.Instance.SoundMute=!SetManager.Instance.SoundMute;
			ViewComponent.UpdateSound (SetManager.Instance.SoundMute);
            SoundManager.Instance.PlayBGM();
			break;
		case ViewEvent.Mirrors:
			SetManager.Instance.UseMirrors=!SetManager.Instance.UseMirrors;
			ViewComponent.UpdateMirrors (SetManager.Instance.UseMirrors);
			break;
		case ViewEvent.CameraChange:
			// o must be a boxed int here, such as a dropdown index; any other type makes the cast
			// throw.
			SetManager.Instance.CameraType=(int)o;
			break;
		case ViewEvent.ControlChange:
			SetManager.Instance.ControlType=(int)o;
			break;

		default:
			break;
		}
	}
	public override void HidePanel(){
		base.HidePanel ();

    }
    //显示设置窗口
    public void ShowSetting()
    {
		ViewComponent.ShowSetWindow ();
		ViewComponent.UpdateSound (SetManager.Instance.SoundMute);
		ViewComponent.UpdateMirrors (SetManager.Instance.UseMirrors);

		// Writes the stored ints back into the dropdowns, the same values the change events save.
		ViewComponent.dropCamera.value=SetManager.Instance.CameraType;
		ViewComponent.dropControl.value=SetManager.Instance.ControlType;
    }
}

/*
 * Base for presenters on the same GameObject as their view: Awake fetches the view, exposes the
 * presenter statically, and wires the view's messages to the overridable Execute.
 */
using UnityEngine;
using UnityEngine.Advertisements;

using  DG.Tweening;
/// <summary>
/// 视图基类
/// </summary>
public class  ViewPresenterMono<T,T2> :MonoBehaviour where T2:ViewMono
{
	//实例
    public static T Instance;
	public T2 ViewComponent;
    protected virtual void Awake()
    {
		ViewComponent = gameObject.GetComponent<T2> ();
		// Static per closed generic type, so a later Awake of the same T replaces it.
		Instance = GetComponent<T> ();
		InitPanel ();
    }

	//Execute Messages
	protected virtual void Execute(ViewEvent ve,object o){
		
	}

	protected virtual void InitPanel(){
		ViewComponent.OnSendMessage+=Execute;
	}

	/// <summary>
	/// 显示界面
	/// </summary>
	public virtual void ShowPanel(){
		ViewComponent.ShowPanel ();
    }
    //隐藏界面
    public virtual void HidePanel()
    {
		ViewComponent.HidePanel ();
    }
}

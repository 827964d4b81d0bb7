/*
 * Base view for the UI panels: on Awake it walks ViewObject, inactive children included, and
 * indexes every Button, Text and Image whose name starts with btn, txt or img, keyed by that name.
 * Each indexed button's click goes to HandButton, and subclasses can override InitPanel to work
 * with the filled dictionaries. OnSendMessage is the delegate through which a ViewEvent and an
 * optional argument leave the view. The helper methods look controls up by name and do nothing for
 * unknown keys.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ViewMono : MonoBehaviour {
    // 按钮
    public const string BTN = "btn";
    // 图片
    public const string IMG = "img";
    // 文本
    public const string TXT = "txt";
    // 面板
    [SerializeField]
    public GameObject ViewObject;

    // 面板行为委托
    public delegate void ViewDelegate(ViewEvent ve, object o = null);
    /// <summary>
    /// Null until something subscribes, and HandButton's base result depends on that.
    /// </summary>
    public ViewDelegate OnSendMessage;

    // 控件字典
    public Dictionary<string, Button> ButtonDict = new Dictionary<string, Button>();
    public Dictionary<string, Text> TextDict = new Dictionary<string, Text>();
    public Dictionary<string, Image> ImgDict = new Dictionary<string, Image>();

    protected virtual void Awake() {
        // 对面板中的图形等进行初始化 
        InitButton();
        // InitPanel runs last so overrides can already use all three dictionaries.
        InitText();
        InitImg();
        InitPanel();
    }


    protected virtual void InitPanel() {

    }

    // 初始化按钮
    protected virtual void InitButton() {
        Button[] btnArr = ViewObject.transform.GetComponentsInChildren<Button>(true);
        foreach (var btn in btnArr)
        {
            // The prefix test is case-sensitive: "btnBack" is indexed, while "BtnBack" and
            // "backBtn" are not.
            if (btn.name.StartsWith(BTN))
            {
                // Dictionary.Add throws on an existing key, so a second control with the same name
                // logs this error and then stops the scan with an exception.
                if (ButtonDict.ContainsKey(btn.name))
                {
                    Debug.LogError(" Button has key");
                }
                // The foreach variable is fresh on each pass, so each listener passes its own
                // button.
                btn.onClick.AddListener(() => { HandButton(btn.gameObject); });
                ButtonDict.Add(btn.name, btn);
            }
        }
    }

    protected virtual Button GetButton(string key) {
        if (ButtonDict.ContainsKey(key))
        {
            return ButtonDict[key];
        }
        return null;
    }

    // 初始化文本
    protected virtual void InitText() {
        Text[] labelArr = ViewObject.transform.GetComponentsInChildren<Text>(true);
        foreach (var label in labelArr)
        {
            if (label.name.StartsWith(TXT))
            {
                if (TextDict.ContainsKey(label.name))
                {
                    Debug.LogError(" TextDict has key:" + label.name);
                }
                TextDict.Add(label.name, label);
            }
        }
    }

    // 初始化图片
    protected virtual void InitImg() {
        Image[] imgArr = ViewObject.transform.GetComponentsInChildren<Image>(true);
        foreach (var img in imgArr)
        {
            if (img.name.StartsWith(IMG))
            {
                if (ImgDict.ContainsKey(img.name))
                {
                    Debug.LogError(" ImgDict has key");
                }
                ImgDict.Add(img.name, img);
            }
        }
    }
    // 处理按钮事件
    protected virtual bool HandButton(GameObject btn) {
        // The base version only reports a missing listener: true when OnSendMessage is null, false
        // otherwise.
        if (OnSendMessage == null)
        {
            return true;
        }
        else { return false; }
    }

    // 设置按钮交互性
    protected virtual void SetButtonInteractable(string key, bool flag) {
        if (ButtonDict.ContainsKey(key))
        {
            ButtonDict[key].interactable = flag;
        }
    }

    // 设置按钮激活状态
    protected virtual void SetButtonActive(string key, bool flag) {
        if (ButtonDict.ContainsKey(key))
        {
            ButtonDict[key].gameObject.SetActive(flag);
        }
    }

    // 设置是否激活图片
    protected virtual void SetImageState(string key, bool flag) {
        if (ImgDict.ContainsKey(key))
        {
            ImgDict[key].gameObject.SetActive(flag);
        }
    }
   
    // 显示
    public virtual void ShowPanel() {
        // Checking activeSelf first skips SetActive when the panel is already in the wanted state.
        if (!ViewObject.activeSelf)
        {
            ViewObject.SetActive(true);
        }
    }
    // 隐藏
    public virtual void HidePanel() {
        if (ViewObject.activeSelf)
        {
            ViewObject.SetActive(false);
        }
    }
}

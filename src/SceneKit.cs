using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the objects the Inspector would hold in a scene file: widgets named as the views look
/// them up, blank placeholder sprites, the car prefab's body, and the parts both scenes share
/// (services, canvas, loading overlay, tip panel); the shop panel is the garage's. Used only by
/// GarageScene and PlayScene.
/// </summary>
public static class SceneKit
{
    // 空白占位图
    public static Sprite Blank(string name = "blank")
    {
        Sprite sprite = Sprite.Create(new Texture2D(1, 1), new Rect(0, 0, 1, 1), Vector2.zero);
        sprite.name = name;
        return sprite;
    }

    public static Sprite[] Blanks(int count)
    {
        Sprite[] sprites = new Sprite[count];
        for (int i = 0; i < count; i++)
        {
            sprites[i] = Blank();
        }
        return sprites;
    }

    public static GameObject Obj(string name, Transform parent, bool active = true)
    {
        GameObject go = new GameObject(name);
        go.SetActive(active);
        if (parent != null)
        {
            go.transform.SetParent(parent, false);
        }
        return go;
    }

    public static Button Btn(string name, Transform parent, bool active = true)
    {
        GameObject go = Obj(name, parent, active);
        go.AddComponent<Image>().sprite = Blank();
        return go.AddComponent<Button>();
    }

    public static Text Txt(string name, Transform parent, string text = "", bool active = true)
    {
        Text t = Obj(name, parent, active).AddComponent<Text>();
        t.text = text;
        t.fontSize = 24;
        return t;
    }

    public static Image Img(string name, Transform parent, bool active = true)
    {
        Image img = Obj(name, parent, active).AddComponent<Image>();
        img.sprite = Blank();
        return img;
    }

    public static Dropdown Drop(string name, Transform parent, params string[] options)
    {
        GameObject go = Obj(name, parent);
        go.AddComponent<Image>().sprite = Blank();
        Dropdown drop = go.AddComponent<Dropdown>();
        foreach (string option in options)
        {
            drop.options.Add(new Dropdown.OptionData(option));
        }
        return drop;
    }

    // 车模型预制体: the body colour lives in its material.
    public static PlayShare Car(int id, Transform parent)
    {
        PlayShare share = Obj("Car" + id, parent).AddComponent<PlayShare>();
        share.bodyMaterial = new Material(Shader.Find("Standard"));
        return share;
    }

    /// <summary>
    /// The scene-wide behaviours every scene carries. SoundManager and UIAnimation create what
    /// they need in Awake.
    /// </summary>
    public static void Services()
    {
        Obj("SoundManager", null).AddComponent<SoundManager>();
        Obj("UIAnimation", null).AddComponent<UIAnimation>();
        Obj("Ads", null).AddComponent<Ads>();
    }

    /// <summary>
    /// The canvas is built inactive; the scene activates it once every view is wired, so each
    /// view's Awake sees its fields set, as a loaded scene would.
    /// </summary>
    public static Transform Canvas()
    {
        GameObject canvas = Obj("Canvas", null, false);
        canvas.AddComponent<CanvasScaler>();
        return canvas.transform;
    }

    /// <summary>
    /// A view object under the canvas with its panel (ViewObject) hidden. Widgets go under the
    /// returned panel.
    /// </summary>
    public static T View<T>(string name, Transform canvas, out Transform panel) where T : ViewMono
    {
        GameObject go = Obj(name, canvas);
        GameObject viewObject = Obj(name + "Panel", go.transform, false);
        T view = go.AddComponent<T>();
        view.ViewObject = viewObject;
        panel = viewObject.transform;
        return view;
    }

    public static void Buttons(Transform parent, params string[] names)
    {
        foreach (string name in names)
        {
            Btn(name, parent);
        }
    }

    public static void Texts(Transform parent, params string[] names)
    {
        foreach (string name in names)
        {
            Txt(name, parent);
        }
    }

    public static void Images(Transform parent, params string[] names)
    {
        foreach (string name in names)
        {
            Img(name, parent);
        }
    }

    // 加载遮罩, hidden until the screen's code shows it.
    public static GameObject Loading(Transform parent)
    {
        GameObject load = Img("load", parent, false).gameObject;
        Txt("txtLoading", load.transform, "LOADING...");
        return load;
    }

    // 提示框
    public static void Tip(Transform canvas)
    {
        Transform panel;
        TipView tip = View<TipView>("TipView", canvas, out panel);
        Image box = Img("imgTip", panel);
        Txt("txtTip", box.transform);
        tip.ui = box.rectTransform;
    }

    // 免费奖励商店
    public static void Shop(Transform canvas)
    {
        Transform panel;
        View<ShopView>("ShopView", canvas, out panel);
        Buttons(panel, "btnNos0", "btnNos1", "btnNos2", "btnResume");
        Txt("txtShopNos0", panel, "FREE 2000 COINS");
        Txt("txtShopNos1", panel, "FREE 1 TICKET");
        Txt("txtShopNos2", panel, "FREE 3 NOS");
    }
}

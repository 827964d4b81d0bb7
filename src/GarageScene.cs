/*
 * Builds the garage scene out of code. First it creates hidden car and map-entry prefabs, then the
 * GameContext that holds those prefabs, then the scene services, then one panel per screen on the
 * canvas. Object names matter: the views find their texts, images and buttons by name, and the
 * names given here must match the cases in each view's HandButton. Several arrays must line up,
 * such as the paint buttons with colors and colorNames, and the prefabs with GameData.carName.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Build scene 0, "Garage": car model prefabs, GameContext, the scene services, and the canvas
/// with the menu, cars, map, settings, exit, more-games, shop and tip panels.
/// </summary>
public static class GarageScene
{
    public static void Build()
    {
        // Prefabs sit under an inactive root and are only cloned.
        Transform prefabs = SceneKit.Obj("Prefabs", null, false).transform;
        // The prefabs are built first because both GameContext and the map panel take references
        // to them.
        PlayShare[] cars = CarPrefabs(prefabs);
        MapSelected mapEntry = MapEntry(prefabs);

        // The object is created inactive and only activated after prefabs and ais are set. Unity
        // runs a component's Awake on activation, so GameContext sees its fields already filled.
        GameObject context = SceneKit.Obj("GameContext", null, false);
        GameContext gameContext = context.AddComponent<GameContext>();
        gameContext.prefabs = cars;
        gameContext.ais = new GameObject[0];
        context.SetActive(true);

        SceneKit.Services();

        Transform canvas = SceneKit.Canvas();
        Menu(canvas);
        Cars(canvas);
        Maps(canvas, mapEntry);
        Settings(canvas);
        Share(canvas);
        Popularize(canvas);
        SceneKit.Shop(canvas);
        SceneKit.Tip(canvas);
        // The canvas is activated only after every panel is complete, so view Awakes such as
        // CarsView's lookup of txtSelectColor find their children.
        canvas.gameObject.SetActive(true);
    }

    // 车模型预制体
    static PlayShare[] CarPrefabs(Transform prefabs)
    {
        // One prefab per car name, so a car id is both its CarManager index and its prefab index.
        PlayShare[] cars = new PlayShare[GameData.carName.Length];
        for (int i = 0; i < cars.Length; i++)
        {
            cars[i] = SceneKit.Car(i, prefabs);
        }
        return cars;
    }

    // 关卡列表项预制体; the goal panels and the lock start hidden, Init shows what applies.
    static MapSelected MapEntry(Transform prefabs)
    {
        Transform entry = SceneKit.Obj("MapSelected", prefabs).transform;
        MapSelected map = entry.gameObject.AddComponent<MapSelected>();
        map.img = SceneKit.Img("imgScene", entry);
        // clikc is the entry's button field, named as it stands.
        map.clikc = SceneKit.Btn("btnMap", entry);
        map.txtMapName = SceneKit.Txt("txtMapName", entry);
        map.txtAward = SceneKit.Txt("txtAward", entry);
        map.GameTypeProp = SceneKit.Obj("GameTypeProp", entry, false);
        map.txtYellowNum = SceneKit.Txt("txtYellowNum", map.GameTypeProp.transform);
        map.txtGreenNum = SceneKit.Txt("txtGreenNum", map.GameTypeProp.transform);
        map.txtBuleNum = SceneKit.Txt("txtBuleNum", map.GameTypeProp.transform);
        map.GameTypeDistance = SceneKit.Obj("GameTypeDistance", entry, false);
        SceneKit.Txt("txtDistanceGoal", map.GameTypeDistance.transform, "REACH THE DISTANCE");
        map.GameTypeMiss = SceneKit.Obj("GameTypeMiss", entry, false);
        map.txtMiss = SceneKit.Txt("txtMiss", map.GameTypeMiss.transform);
        map.locked = SceneKit.Obj("Locked", entry, false);
        SceneKit.Txt("txtMapLocked", map.locked.transform, "LOCKED");
        return map;
    }

    // 主菜单
    static void Menu(Transform canvas)
    {
        Transform panel;
        SceneKit.View<MenuView>("MenuView", canvas, out panel);
        SceneKit.Txt("txtTitle", panel, "STREET RACING");
        SceneKit.Buttons(panel, "btnPlay", "btnMore", "btnExit", "btnRate", "btnShare", "btnRank", "btnLevel",
            "btnSet", "btnGetFree", "btnGame1", "btnGame2");
    }

    // 选车界面
    static void Cars(Transform canvas)
    {
        Transform panel;
        // CarsView, together with its presenter, comes alive only when the canvas is activated at
        // the end of Build.
        CarsView view = SceneKit.View<CarsView>("CarsView", canvas, out panel);
        view.carContainer = SceneKit.Obj("CarContainer", panel).transform;
        // The bonus game sits on the view object, so a round finishes when the panel is left.
        view.bonus = view.gameObject.AddComponent<Bonus>();

        SceneKit.Txt("txtCarName", panel);
        Transform carLock = SceneKit.Img("imgLock", panel).transform;
        SceneKit.Txt("txtLocked", carLock, "LOCKED");
        SceneKit.Txt("txtCarPrice", carLock);
        SceneKit.Buttons(panel, "btnBuy", "btnPreCar", "btnNextCar");

        // Each stat shows "level/max"; its upgrade button shows the next level's cost.
        foreach (string stat in new string[] { "Speed", "Brake", "Fuel", "Acc" })
        {
            SceneKit.Txt("txt" + stat, panel);
            // The names follow the pattern CarsView relies on: "txtSpeed" and "txtSpeedCost" for
            // ShowStat, and "btnUpSpeed" for the upgrade case in HandButton. The cost text is a
            // child of its upgrade button.
            SceneKit.Txt("txt" + stat + "Cost", SceneKit.Btn("btnUp" + stat, panel).transform);
        }

        SceneKit.Texts(panel, "txtCoins", "txtTickets", "txtNos", "txtLevel");
        SceneKit.Img("imgLevel", panel);

        // 颜色面板
        SceneKit.Btn("btnShowColor", panel);
        Transform colorPanel = SceneKit.Img("imgColorPanel", panel, false).transform;
        // The buttons are numbered from 0 up to colors.Length - 1, and colorNames has the same
        // length, so the index HandButton parses from "btnPaint" reads a matching colour and name.
        view.colors = new Color[] { Color.white, Color.red, Color.blue, Color.yellow, Color.green, Color.black };
        view.colorNames = new string[] { "WHITE", "RED", "BLUE", "YELLOW", "GREEN", "BLACK" };
        for (int i = 0; i < view.colors.Length; i++)
        {
            SceneKit.Btn("btnPaint" + i, colorPanel).image.color = view.colors[i];
        }
        SceneKit.Txt("txtSelectColor", colorPanel, "PICK A COLOR");
        // The apply cost is fixed text on the button. Nothing here ties it to a charge.
        SceneKit.Txt("txtApplyCost", SceneKit.Btn("btnApplyColor", colorPanel).transform, "1000");
        SceneKit.Btn("btnColorRest", colorPanel);

        SceneKit.Buttons(panel, "btnBack", "btnNext", "btnFreeCoins", "btnFreeTickets", "btnBonus", "btnRate",
            "btnShare", "btnRank", "btnLevel", "btnSet", "btnGame1", "btnGame2", "btnOpenShop");
    }

    // 地图选择界面
    static void Maps(Transform canvas, MapSelected mapEntry)
    {
        Transform panel;
        MapView view = SceneKit.View<MapView>("MapView", canvas, out panel);
        view.locked = SceneKit.Blank();
        view.ok = SceneKit.Blank();
        view.currentMap = SceneKit.Blank();
        view.SceneName = new string[] { "CITY", "HIGHWAY", "DESERT", "SNOW" };
        // The blank counts match the name arrays: four scenes and three times of day.
        view.sceneSprite = SceneKit.Blanks(4);
        view.WeatherName = new string[] { "DAY", "DUSK", "NIGHT" };
        view.weatherSprite = SceneKit.Blanks(3);
        view.gameMode = SceneKit.Blanks(4);
        view.gametype = SceneKit.Blanks(2);
        view.TypeName0 = "ONE WAY";
        view.TypeName1 = "TWO WAY";
        view.mapselected = mapEntry;

        SceneKit.Texts(panel, "txtCurrentCarName", "txtPlayerCoin", "txtPlayerTickets", "txtPlayerNos", "txtLevel");
        SceneKit.Img("imgLevel", panel);
        SceneKit.Txt("txtGameMode", SceneKit.Img("imgGameMode", panel).transform);
        SceneKit.Txt("txtType", SceneKit.Img("imgType", panel).transform);
        SceneKit.Txt("txtWeather", SceneKit.Img("imgWeather", panel).transform);
        SceneKit.Txt("txtHighestScore", panel);

        // Step 1: mode and way. Each lock shows the level that opens it.
        Transform modePanel = SceneKit.Img("imgSelectModePanel", panel).transform;
        SceneKit.Buttons(modePanel, "btnCAREER", "btnENDLESS", "btnTIMETRIAL", "btnFREERIDE", "btnOneWay", "btnTwoWay");
        SceneKit.Txt("txtOneWayLocked", SceneKit.Btn("btnOneWayLocked", modePanel).transform);
        SceneKit.Txt("txtTwoWayLocked", SceneKit.Btn("btnTwoWayLocked", modePanel).transform);
        SceneKit.Images(modePanel, "imgModeSelect", "imgWaySelect");

        // Step 2 for the other modes: scene and weather.
        Transform scenePanel = SceneKit.Img("imgSelectScenePanel", panel).transform;
        SceneKit.Buttons(scenePanel, "btnSecne0", "btnSecne1", "btnSecne2", "btnSecne3",
            "btnWeatherDay", "btnWeatherDusk", "btnWeatherNight");
        SceneKit.Txt("txtWeatherDayLocked", SceneKit.Btn("btnWeatherDayLocked", scenePanel).transform);
        SceneKit.Txt("txtWeatherDuskLocked", SceneKit.Btn("btnWeatherDuskLocked", scenePanel).transform);
        SceneKit.Txt("txtWeatherNightLocked", SceneKit.Btn("btnWeatherNightLocked", scenePanel).transform);
        SceneKit.Images(scenePanel, "imgSceneSelect", "imgWeatherSelect");

        // Step 2 for career: the mission list, filled by MapViewPresenter.
        Transform maps = SceneKit.Img("imgMaps", panel).transform;
        // The cast needs SceneKit.Obj to give a RectTransform; otherwise it throws
        // InvalidCastException.
        view.mapContatiner = (RectTransform)SceneKit.Obj("MapContainer", maps).transform;
        SceneKit.Img("imgSelected", maps);

        SceneKit.Buttons(panel, "btnBack", "btnNext", "btnPlay", "btnGetFree", "btnRank", "btnLevel",
            "btnOpenShop0", "btnOpenShop1", "btnOpenShop2");
        view.carContatiner = SceneKit.Obj("CarContainer", panel);

        // 加载界面: showing it loads the race.
        view.load = SceneKit.Loading(panel);
        view.load.AddComponent<LoadingScene>();
    }

    // 设置界面
    static void Settings(Transform canvas)
    {
        Transform panel;
        SetView view = SceneKit.View<SetView>("SetView", canvas, out panel);
        view.On = SceneKit.Blank();
        view.Off = SceneKit.Blank();
        SceneKit.Txt("txtSound", SceneKit.Btn("btnSound", panel).transform);
        SceneKit.Txt("txtMirrors", SceneKit.Btn("btnMirrors", panel).transform);
        // Option order is the stored numbering: camera slot 0..3; 0 tilt, 1 buttons, 2 wheel.
        view.dropCamera = SceneKit.Drop("dropCamera", panel, "CAMERA 1", "CAMERA 2", "CAMERA 3", "CAMERA 4");
        // The label starts at the text of option 0, matching the dropdown's first entry.
        SceneKit.Txt("txtCamera", view.dropCamera.transform, "CAMERA 1");
        view.dropControl = SceneKit.Drop("dropControl", panel, "TILT", "BUTTONS", "WHEEL");
        // Likewise, TILT is option 0 of the control dropdown.
        SceneKit.Txt("txtControl", view.dropControl.transform, "TILT");
        SceneKit.Btn("btnClose", panel);
    }

    // 退出界面
    static void Share(Transform canvas)
    {
        Transform panel;
        SceneKit.View<ShareView>("ShareView", canvas, out panel);
        SceneKit.Txt("txtExit", panel, "EXIT THE GAME?");
        SceneKit.Txt("txtMoreGames", panel, "MORE GAMES");
        // The exit panel reuses btnGame1, btnGame2 and btnClose names that other panels also
        // carry. Each view only handles its own children.
        SceneKit.Buttons(panel, "btnYes", "btnNo", "btnGame1", "btnGame2", "btnClose");
    }

    // 推广界面
    static void Popularize(Transform canvas)
    {
        Transform panel;
        SceneKit.View<PopularizeView>("PopularizeView", canvas, out panel);
        SceneKit.Txt("txtPopularize", panel, "TRY OUR OTHER GAMES");
        SceneKit.Buttons(panel, "btnLink0", "btnLink1", "btnLink2", "btnClose");
    }
}

/*
 * Every object that gets fields wired is created inactive, filled in, then activated, because
 * Unity runs Awake only when a GameObject becomes active, so components such as GameContext,
 * GamePlay and PoolManager wake up with their references already set. The prefabs stay under a
 * root that is never activated, so their scripts do not run until copies are instantiated. The
 * canvas is activated last, after every panel under it exists.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds a race scene ("Play" + sceneId + weather) as its scene file would hold it: the car, AI
/// car and card prefabs under an inactive root, GameContext, GamePlay, input, pools, spawner,
/// near-miss box, and the canvas with the game, HUD, pause, result and tip panels. The three
/// weathers build alike; GameMgr turns the car lights on at night.
/// </summary>
public static class PlayScene
{
    public static void Build(int sceneId)
    {
        SceneKit.Services();

        // 场景
        SceneKit.Obj("Scene" + sceneId, null);

        // 预制体
        Transform prefabRoot = SceneKit.Obj("Prefabs", null, false).transform;
        // One car per GameData.carName entry, so the array index is the car id passed to Car.
        PlayShare[] cars = new PlayShare[GameData.carName.Length];
        for (int i = 0; i < cars.Length; i++)
        {
            cars[i] = Car(i, prefabRoot);
        }
        // Non-trigger colliders make these the solid obstacles that
        // LineCarControl.OnCollisionEnter reacts to.
        GameObject[] ais = new GameObject[3];
        for (int i = 0; i < ais.Length; i++)
        {
            ais[i] = SceneKit.Obj("AICar" + i, prefabRoot);
            Box(ais[i], new Vector3(2, 1.5f, 4.5f), false);
            ais[i].AddComponent<AICar>();
        }
        // The order yellow, green, blue sets PropCard.type 0, 1, 2, which must match the pool
        // order PoolManager indexes by type.
        string[] cardNames = new string[] { "YellowCard", "GreenCard", "BlueCard" };
        GameObject[] cards = new GameObject[cardNames.Length];
        for (int i = 0; i < cards.Length; i++)
        {
            cards[i] = SceneKit.Obj(cardNames[i], prefabRoot);
            Box(cards[i], new Vector3(2, 2, 2), true);
            cards[i].AddComponent<PropCard>().type = i;
        }

        // Kept inactive until prefabs and ais are assigned, so GameContext's Awake sees both
        // arrays.
        GameObject context = SceneKit.Obj("GameContext", null, false);
        GameContext gameContext = context.AddComponent<GameContext>();
        gameContext.prefabs = cars;
        gameContext.ais = ais;
        context.SetActive(true);

        // 游戏
        SpawnParent spawnParent = SceneKit.Obj("SpawnParent", null).AddComponent<SpawnParent>();
        GameObject trigger = SceneKit.Obj("TriggerScoreCar", null);
        // A trigger 8 units wide and 6 long, wider than a car's 2, so cars passing close beside
        // the player enter it without touching the solid box.
        Box(trigger, new Vector3(8, 2, 6), true);
        trigger.AddComponent<TriggerScoreCar>();

        GameObject play = SceneKit.Obj("GamePlay", null, false);
        GamePlay gamePlay = play.AddComponent<GamePlay>();
        gamePlay.countDown = Audio(play, "countdown", false);
        gamePlay.CameraFollow3 = SceneKit.Obj("CameraFollow3", play.transform).transform;
        // Offset of the third camera follow point from the car, 4 up and 10 ahead.
        gamePlay.follow = new Vector3(0, 4, 10);
        gamePlay.spawnParent = spawnParent;
        gamePlay.triggerScoreCar = trigger;
        play.SetActive(true);

        SceneKit.Obj("InputSystem", null).AddComponent<InputSystem>();
        SceneKit.Obj("PoolW", null).AddComponent<PoolW>();
        // Activated only after cardPrefabs is set, because InitAllPool instantiates from that
        // array.
        GameObject pools = SceneKit.Obj("PoolManager", null, false);
        pools.AddComponent<PoolManager>().cardPrefabs = cards;
        pools.SetActive(true);

        // 界面
        Transform canvas = SceneKit.Canvas();
        Game(canvas);
        GameInfo(canvas);
        Pause(canvas);
        Over(canvas);
        SceneKit.Tip(canvas);
        canvas.gameObject.SetActive(true);
    }

    static void Box(GameObject go, Vector3 size, bool trigger)
    {
        // The centre is raised by half the height so the box stands on the object's origin instead
        // of sinking below it; with height 1.5 it spans y 0 to 1.5.
        BoxCollider box = go.AddComponent<BoxCollider>();
        box.size = size;
        box.center = new Vector3(0, size.y / 2, 0);
        box.isTrigger = trigger;
    }

    static AudioSource Audio(GameObject go, string clip, bool loop)
    {
        AudioSource source = go.AddComponent<AudioSource>();
        // A clip of one mono sample at 44100 Hz named after the sound. playOnAwake is off, so
        // nothing sounds until code calls Play, as LineCarAudio.Start does for the engine.
        source.clip = AudioClip.Create(clip, 1, 1, 44100, false);
        source.loop = loop;
        source.playOnAwake = false;
        return source;
    }

    // 玩家车：车身、灯、氮气、尾焰、星光、四个机位、后视镜、引擎声
    static PlayShare Car(int id, Transform parent)
    {
        PlayShare share = SceneKit.Car(id, parent);
        GameObject go = share.gameObject;
        Rigidbody rigi = go.AddComponent<Rigidbody>();
        // Kinematic so physics never pushes the car; LineCarControl.Move sets transform.position
        // directly.
        rigi.isKinematic = true;
        Box(go, new Vector3(2, 1.5f, 4.5f), false);

        LineCarControl car = go.AddComponent<LineCarControl>();
        car.rigi = rigi;
        // Finds the BoxCollider that Box added above, so Box must run before this line.
        car.collider = go.GetComponent<BoxCollider>();
        car.Body = SceneKit.Obj("Body", go.transform);
        // Lights and the boost effect start hidden and are switched on by other code.
        car.carLight = SceneKit.Obj("carLight", go.transform, false);
        car.Eff_Eff = SceneKit.Obj("Eff_Eff", go.transform, false);
        car.flame = SceneKit.Obj("flame", go.transform);
        car.flame.transform.localPosition = new Vector3(0, 0, 0.7f);
        car.star = new GameObject[] { SceneKit.Obj("star0", go.transform), SceneKit.Obj("star1", go.transform) };

        car.cameraFollow1 = SceneKit.Obj("cameraFollow1", go.transform).transform;
        car.cameraFollow1.localPosition = new Vector3(0, 2.5f, -6);
        car.cameraFollow2 = SceneKit.Obj("cameraFollow2", go.transform).transform;
        car.cameraFollow2.localPosition = new Vector3(0, 1.2f, 0.5f);
        car.cameraFollow3 = SceneKit.Obj("cameraFollow3", go.transform).transform;
        car.cameraFollow3.localPosition = new Vector3(0, 2, 6);
        // This slot sits 6 units ahead of the car and is turned 180 degrees, so it faces back at
        // the car, which drives along +z.
        car.cameraFollow3.localRotation = Quaternion.Euler(0, 180, 0);
        // Parented under cameraFollow1, so it moves with the first camera slot.
        car.cameraContnier = SceneKit.Obj("cameraContnier", car.cameraFollow1).transform;
        car.backCamera = SceneKit.Obj("BackCamera", go.transform).AddComponent<Camera>();

        GameObject engine = SceneKit.Obj("Engine", go.transform);
        car.lineCarAudio = engine.AddComponent<LineCarAudio>();
        car.lineCarAudio.source = Audio(engine, "engine", true);
        car.fullAudioSource = Audio(SceneKit.Obj("Boost", go.transform), "nos", true);
        return share;
    }

    // 操作按钮
    static void Game(Transform canvas)
    {
        Transform panel;
        GameView view = SceneKit.View<GameView>("GameView", canvas, out panel);
        // Left and right feed InputSystem.left/right; brake and throttle feed Brake and Accel.
        SceneKit.Buttons(panel, "btnLeft", "btnRight", "btnBrake", "btnThrottle", "btnHorn", "btnCamera", "btnPause");
        Button full = SceneKit.Btn("btnFull", panel);
        view.imgFull = SceneKit.Img("imgFull", full.transform);
        SceneKit.Txt("txtNosNum", full.transform);
    }

    // 仪表
    static void GameInfo(Transform canvas)
    {
        Transform panel;
        SceneKit.View<GameInfoView>("GameInfoView", canvas, out panel);
        Text time = SceneKit.Txt("txtTime", panel);
        TimeBlink blink = time.gameObject.AddComponent<TimeBlink>();
        blink.text = time;
        blink.overlay = SceneKit.Img("imgTen", panel, false).gameObject;
        SceneKit.Txt("txtTen", blink.overlay.transform, "LAST 10 SECONDS");
        // The timer blink and its overlay start off and are turned on by other code near the end
        // of the clock.
        blink.enabled = false;
        SceneKit.Texts(panel, "txtTarget", "txtSpeed", "txtGear", "txtDistance", "txtScore", "txtMiss", "txtMissLeft");
        Image high = SceneKit.Img("imgHighSpeed", panel, false);
        SceneKit.Txt("txtHighSpeed", high.transform);
        SceneKit.Img("imgDis", panel);
        Image props = SceneKit.Img("imgProps", panel);
        SceneKit.Texts(props.transform, "txtYellow", "txtGreen", "txtBlue");
        SceneKit.Txt("txtPassLeft", SceneKit.Img("imgPassLeft", panel, false).transform, "NEAR MISS");
        SceneKit.Txt("txtPassRight", SceneKit.Img("imgPassRight", panel, false).transform, "NEAR MISS");
    }

    // 暂停
    static void Pause(Transform canvas)
    {
        Transform panel;
        PauseView view = SceneKit.View<PauseView>("PauseView", canvas, out panel);
        view.On = SceneKit.Blank("On");
        view.Off = SceneKit.Blank("Off");
        view.load = SceneKit.Loading(view.transform);

        Image container = SceneKit.Img("imgContainer", panel);
        SceneKit.Txt("txtPause", container.transform, "PAUSED");
        SceneKit.Buttons(container.transform, "btnResume", "btnRestart", "btnMenu", "btnShowSet", "btnRank", "btnLevel", "btnGame1", "btnGame2");

        Image set = SceneKit.Img("imgSet", panel, false);
        SceneKit.Txt("txtSet", set.transform, "SETTINGS: SOUND, MIRRORS, CAMERA, CONTROL");
        SceneKit.Buttons(set.transform, "btnSound", "btnMirrors", "btnClose");
        view.dropCamera = SceneKit.Drop("dropCamera", set.transform, "CAMERA 1", "CAMERA 2", "CAMERA 3", "CAMERA 4");
        // The option order matches InputSystem controller codes: 0 tilt, 1 buttons, 2 wheel.
        view.dropControl = SceneKit.Drop("dropControl", set.transform, "TILT", "BUTTONS", "WHEEL");

        Image nos = SceneKit.Img("imgNos", panel, false);
        SceneKit.Txt("txtNos0", nos.transform, "5 NOS 1000 COINS");
        SceneKit.Txt("txtNos1", nos.transform, "10 NOS 1800 COINS");
        SceneKit.Txt("txtNos2", nos.transform, "20 NOS 3500 COINS");
        SceneKit.Buttons(nos.transform, "btnNos0", "btnNos1", "btnNos2", "btnGetFreeNos", "btnNosResume");
    }

    // 结算
    static void Over(Transform canvas)
    {
        Transform panel;
        OverView view = SceneKit.View<OverView>("OverView", canvas, out panel);
        view.win = SceneKit.Blank("win");
        view.fail = SceneKit.Blank("fail");
        view.load = SceneKit.Loading(view.transform);

        SceneKit.Txt("txtOver", panel);
        SceneKit.Txt("txtTitle", panel);

        // Shown after a crash: decline the repair offer with Cancel to see the result.
        Image broken = SceneKit.Img("imgBroken", panel, false);
        SceneKit.Txt("txtBroken", broken.transform, "CAR BROKEN");
        SceneKit.Buttons(broken.transform, "btnCancel", "btnFree");
        Image crashed = SceneKit.Img("imgCrashed", panel, false);
        SceneKit.Txt("txtCrashed", crashed.transform, "CRASHED");

        // The stats panel starts hidden; its texts receive the OverArgs values of the run.
        Image over = SceneKit.Img("imgOver", panel, false);
        Transform stats = over.transform;
        SceneKit.Txt("txtScore", SceneKit.Img("imgScore", stats).transform);
        Transform dis = SceneKit.Img("imgDis", stats).transform;
        SceneKit.Texts(dis, "txtDistance", "txtdisc");
        Transform miss = SceneKit.Img("imgMiss", stats).transform;
        SceneKit.Texts(miss, "txtMiss", "txtmissc");
        Transform high = SceneKit.Img("imgHighSpeed", stats).transform;
        SceneKit.Texts(high, "txtHighSpeed", "txthightspeedc");
        SceneKit.Txt("txtAwardc", SceneKit.Img("imgAward", stats).transform);
        SceneKit.Txt("txtCoins", SceneKit.Img("imgTotalCoins", stats).transform);
        SceneKit.Img("imgLevel", stats);
        SceneKit.Texts(stats, "txtCurrentLevel", "txtLevel");
        SceneKit.Buttons(stats, "btnNext", "btnRestart", "btnMenu", "btnRank", "btnLevel", "btnRate", "btnShare", "btnGetFreeCoins", "btnGame1", "btnGame2");

        // The rate prompt starts hidden and has its own close button.
        Image rate = SceneKit.Img("imgRate", panel, false);
        SceneKit.Txt("txtRate", rate.transform, "RATE US?");
        SceneKit.Buttons(rate.transform, "btnRate2", "btnClose");
    }
}

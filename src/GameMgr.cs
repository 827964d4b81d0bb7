/*
 * Runs one play session of a driving game: setup, the per-frame loop, scoring and the end-of-run
 * settlement. LoadMaps and then InitPlayer prepare the session from the current map, car and
 * settings. After that, GameUpdate and GameLateUpdate run every frame to move the timer, fuel,
 * distance, spawning and camera. A run ends in one of three ways: GameComplete when the map target
 * is reached, CarCollisionOver on a crash, or CarTimeOver when the countdown reaches zero. Each
 * ending computes coins with CluCoins, may add experience through UpPlayerLevel, fills OverArgs
 * and shows the over screen after a one-second coroutine.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class GameMgr
{
    /// <summary>
    /// Set by the constructor, so it refers to the most recently constructed GameMgr.
    /// </summary>
    public static GameMgr Instance;

    public SpawnParent spawnParent;

    public FreeGetType freeGt = FreeGetType.FreeCoins;

    public bool start;

    public float currentSpeed;

    public bool menuBack = true;

    public bool police = true;

    public float score;

    public float distance;

    /// <summary>
    /// Total seconds of the run spent at speed 100 or more; it feeds highSpeedAllCoins.
    /// </summary>
    public float highSpeedAll = 0;

    /// <summary>
    /// Seconds in the current unbroken stretch at speed 100 or more; it resets to 0 when the
    /// high-speed badge hides.
    /// </summary>
    private float highSpeedOnce;

    public string garageName = "Garage";

    public int coins;

    public int aiNum;

    public LineCarControl lineCarControl;

    public GameObject triggerScoreCar;

    public Transform tran;

    public List<Transform> cameraParent;

    public int currentCameraParentIndex;

    /// <summary>
    /// Camera anchor position; its x and y come from GamePlay.follow in InitPlayer, and only z is
    /// rewritten each late update.
    /// </summary>
    private Vector3 follow3;

    /// <summary>
    /// Spawn anchor position; its x and y are copied from the car once in InitPlayer, and only z
    /// moves afterwards.
    /// </summary>
    private Vector3 spawnParentTemp;

    public bool useFull = false;

    /// <summary>
    /// Set true by a crash or a time-out so the completion checks stop firing; GameComplete has its
    /// own Complete guard.
    /// </summary>
    public bool over = false;

    public bool isShowSign;

    /// <summary>
    /// When true, UpdateTime counts passTime up quickly instead of counting it down.
    /// </summary>
    public bool addTime;

    public float aiSpeed = 12f;

    /// <summary>
    /// Remaining whole seconds on the countdown, shown by UpdateTime in the info view.
    /// </summary>
    public int passTime;

    /// <summary>
    /// One-shot flag so the ten-second warning starts only once per run.
    /// </summary>
    public bool beforeTen = true;

    /// <summary>
    /// Fraction of the current second still left before passTime ticks; ShowPass adds to it.
    /// </summary>
    float timer = 1f;

    public int yellow;

    public int green;

    public int blue;

    public int miss;

    public int targetYellow;

    public int targetGreen;

    public int targetBlue;

    public int targetMiss;

    public float targetDistance;

    public bool isProp;

    public bool isDis;

    public bool isMiss;

    /// <summary>
    /// Level and experience saved before the run so the over screen can show the before and after
    /// values.
    /// </summary>
    private int lastLevel;

    private float lastExp;

    private float lastNeedExp;

    public int popularizeCount;

    /// <summary>
    /// Registers this object as the static Instance as soon as it is constructed.
    /// </summary>
    public GameMgr()
    {
        Instance = this;
    }

    public GameState GameState { get; set; }

    /// <summary>
    /// Prepares a run from MapManager.currentMap. It shows the game panel, sets the AI count and
    /// countdown, picks the story objective, initialises the pools, and clears every per-run
    /// counter, including the Complete guard.
    /// </summary>
    public void LoadMaps()
    {
        ViewPresenterMono<GameViewPresenter, GameView>.Instance.ShowPanel();
        // The map's AI count plus five; for example, a map value of 15 gives 20.
        aiNum = MapManager.Instance.currentMap.aiNum + 5;

        passTime = MapManager.Instance.currentMap.passTime;
        ViewPresenterMono<GameInfoViewPresenter, GameInfoView>.Instance.UpdateTime(passTime);

        isProp = false;
        isDis = false;
        isMiss = false;
        // Only story maps set an objective flag, so endless and time maps never complete through
        // CheckPass, ShowPass or the distance check.
        if (MapManager.Instance.currentMap.gameMode == Map.GameMode.STORY)
        {
            switch (MapManager.Instance.currentMap.gameType)
            {
                case Map.GameType.Prop:
                    targetYellow = MapManager.Instance.currentMap.yellowCard;
                    targetGreen = MapManager.Instance.currentMap.greenCard;
                    targetBlue = MapManager.Instance.currentMap.blueCard;
                    isProp = true;
                    break;
                case Map.GameType.Distance:
                    targetDistance = MapManager.Instance.currentMap.distance;
                    isDis = true;
                    break;
                case Map.GameType.Miss:
                    targetMiss = MapManager.Instance.currentMap.missNum;
                    isMiss = true;
                    break;
            }
        }
        // Targets are assigned only for the matching game type, so targets of the other types keep
        // whatever values they already held when they are sent to the view.
        ViewPresenterMono<GameInfoViewPresenter, GameInfoView>.Instance.InitTargetYGB(targetYellow, targetGreen, targetBlue, targetMiss);
        PoolW.Instance.Init(GameContext.gameContext.ais);

        PoolManager.Instance.InitAllPool();

        // Puts the player car back into normal physics: dynamic, and colliding rather than acting
        // as a trigger.
        lineCarControl.rigi.isKinematic = false;
        lineCarControl.collider.isTrigger = false;

        passTime = MapManager.Instance.currentMap.passTime;

        beforeTen = true;
        timer = 1f;
        score = 0;
        coins = 0;
        distance = 0;
        yellow = 0;
        green = 0;
        blue = 0;
        miss = 0;
        highSpeedAll = 0;
        highSpeedOnce = 0;
        missCoins = 0;
        distanceCoins = 0;
        highSpeedAllCoins = 0;
        awardCoins = 0;
        over = false;
        Complete = false;

    }

    /// <summary>
    /// Binds the current car and settings to lineCarControl for a new run. It needs lineCarControl
    /// and GamePlay.Instance to be ready, and it must run before GameUpdate, because GameUpdate
    /// depends on fuelTime, cameraParent, tran, follow3 and spawnParentTemp, all set here.
    /// </summary>
    public void InitPlayer()
    {
        // Snapshot taken before any experience is added, used later for OverArgs.lastLevel,
        // lastExp and lastNeedExp.
        lastLevel = PlayerManager.Instance.player.CurLevel;
        lastExp = PlayerManager.Instance.player.CurrentExp;
        lastNeedExp = PlayerManager.Instance.player.needExp;

        menuBack = false;
        start = false;
        useFull = false;

        lineCarControl.MaxSpeed = CarManager.Instance.currentCar.MaxSpeed;
        lineCarControl.Brake = CarManager.Instance.currentCar.Brake;
        lineCarControl.Acc = CarManager.Instance.currentCar.Acc;
        lineCarControl.Fuel = CarManager.Instance.currentCar.Fuel;
        // Keeps the full tank value as the denominator of the fuel bar ratio, Fuel / fuelTime.
        fuelTime = CarManager.Instance.currentCar.Fuel;

        SetManager.Instance.mirrorList.Clear();
        SetManager.Instance.mirrorList.Add(lineCarControl.backCamera);
        SetManager.Instance.SetUseMirrors(SetManager.Instance.UseMirrors);

        // The order fixes the camera indexes: 0 and 1 are the car's follow points, 2 is the
        // GamePlay follower, and 3 is the car's third follow point. SetManager.CameraType must
        // therefore be from 0 to 3.
        cameraParent = new List<Transform>();
        cameraParent.Add(lineCarControl.cameraFollow1);
        cameraParent.Add(lineCarControl.cameraFollow2);
        cameraParent.Add(GamePlay.Instance.CameraFollow3);
        cameraParent.Add(lineCarControl.cameraFollow3);
        currentCameraParentIndex = SetManager.Instance.CameraType;

        // tran is the camera parent that ChangeCameraPosition moves the camera container toward.
        tran = cameraParent[currentCameraParentIndex];

        SetCarBodyRotate(currentCameraParentIndex);
        // Only the x and y of this copy stay fixed; GameLateUpdate rewrites z every frame.
        follow3 = GamePlay.Instance.follow;

        ViewPresenterMono<GameViewPresenter, GameView>.Instance.UpdateFull(lineCarControl.Fuel / fuelTime);
        ViewPresenterMono<PauseViewPresenter, PauseView>.Instance.SetDefController();

        lineCarControl.rigi.isKinematic = false;
        lineCarControl.collider.isTrigger = false;
        lineCarControl.useFull = false;

        InputSystem.inputSystem.lineCarControl = lineCarControl;

        // Freezes the car's starting x and y for the spawn anchor, so spawns stay on the starting
        // lateral line.
        spawnParentTemp.x = lineCarControl.transform.position.x;
        spawnParentTemp.y = lineCarControl.transform.position.y;
        spawnParentTemp.z = lineCarControl.transform.position.z;

        if (MapManager.Instance.currentMap.weather == 2)
        {
            lineCarControl.carLight.SetActive(true);
        }

        if (!lineCarControl.isMoto)
        {
            if (MapManager.Instance.currentMap.sceneId == 1)
            {
                lineCarControl.star[0].SetActive(false);
                lineCarControl.star[1].SetActive(false);
            }
            lineCarControl.Eff_Eff.SetActive(false);
            lineCarControl.flame.SetActive(true);
            lineCarControl.flame.transform.localPosition = new Vector3(0, 0, 0.7f);
        }
    }

    /// <summary>
    /// Per-frame step of a running session. It updates score and high-speed time, burns fuel,
    /// measures distance, refreshes the HUD at most about ten times a second, ticks the countdown,
    /// moves the spawner ahead of the car, and checks the distance objective.
    /// </summary>
    public void GameUpdate()
    {
        // Keeps the score trigger object on the player car.
        triggerScoreCar.transform.position = lineCarControl.transform.position;

        currentSpeed = lineCarControl.CurrentSpeed;
        CluScoreAndHighSpeed();

        // While the boost is on, Fuel drains by one unit per second of frame time. At zero the
        // boost switches off, MaxSpeed drops back through CarFull(false), and the bar is drawn
        // full again.
        if (useFull)
        {
            if (lineCarControl.Fuel > 0)
            {
                lineCarControl.Fuel -= Time.deltaTime;
                ViewPresenterMono<GameViewPresenter, GameView>.Instance.UpdateFull(lineCarControl.Fuel / fuelTime);
            }
            else
            {
                useFull = false;
                CarFull(false);
                ViewPresenterMono<GameViewPresenter, GameView>.Instance.UpdateFull(1);
            }
        }

        // Distance is the car's z minus the GamePlay object's z, so it is measured along the z
        // axis only.
        distance = lineCarControl.transform.position.z - GamePlay.Instance.transform.position.z;

        infoTimer += Time.deltaTime;
        // The HUD text is refreshed only after more than 0.1 s has gathered, which saves string
        // work every frame.
        if (infoTimer > 0.1f)
        {
            infoTimer = 0;
            ViewPresenterMono<GameInfoViewPresenter, GameInfoView>.Instance.UpdateInfo(lineCarControl.CurrentSpeed, lineCarControl.m_GearNum, distance);
            ViewPresenterMono<GameInfoViewPresenter, GameInfoView>.Instance.ViewComponent.txtScore.text = ((int)score).ToString();
        }

        this.UpdateTime();

        // The spawn anchor stays 100 units ahead of the car in z; SpawnCar and SpawnProp then
        // place objects relative to it.
        spawnParentTemp.z = lineCarControl.transform.position.z + 100;
        spawnParent.transform.position = spawnParentTemp;
        spawnParent.SpawnCar();
        if (isProp)
        {
            spawnParent.SpawnProp();
        }
        else if (isDis)
        {
            ViewPresenterMono<GameInfoViewPresenter, GameInfoView>.Instance.UpdateImgDis(distance, targetDistance);
            // The check against over stops a crashed or timed-out run from completing later.
            if (distance >= targetDistance && !over)
            {
                GameComplete();
            }
        }
    }

    /// <summary>
    /// Moves the third camera rig and eases the camera container after the car has moved this
    /// frame.
    /// </summary>
    public void GameLateUpdate()
    {
        // Keeps the rig the same z-offset behind the car as GamePlay.follow.z; for example, car z
        // 500 and follow.z 8 give 492.
        follow3.z = lineCarControl.transform.position.z - GamePlay.Instance.follow.z;
        GamePlay.Instance.CameraFollow3.position = follow3;
        ChangeCameraPosition();
    }

    /// <summary>
    /// Turns input, GamePlay and the AI cars back on, reloads the active scene, and clears the
    /// per-run counters on this object.
    /// </summary>
    public void ReStartGame()
    {
        GamePause(true);

        // SceneManager.LoadScene finishes on the next frame, so the resets below still run on this
        // object before the reload.
        UnityEngine.SceneManagement.SceneManager.LoadScene(UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);

        ViewPresenterMono<PauseViewPresenter, PauseView>.Instance.SetDefController();

        lineCarControl.rigi.isKinematic = false;
        lineCarControl.collider.isTrigger = false;

        passTime = MapManager.Instance.currentMap.passTime;

        beforeTen = true;
        timer = 1f;
        score = 0;
        coins = 0;
        distance = 0;
        yellow = 0;
        green = 0;
        blue = 0;
        miss = 0;
        highSpeedAll = 0;
        highSpeedOnce = 0;
        missCoins = 0;
        distanceCoins = 0;
        highSpeedAllCoins = 0;
        awardCoins = 0;
        over = false;
    }

    /// <summary>
    /// Passing true turns on input, GamePlay and every pooled AI car, whether active or not, and
    /// shows the game and info panels. Passing false turns them all off and hides the panels.
    /// </summary>
    public void GamePause(bool isPause)
    {
        InputSystem.inputSystem.enabled = isPause;
        GamePlay.Instance.enabled = isPause;

        for (int i = 0; i < PoolW.Instance.caraiActive.Count; i++)
        {
            PoolW.Instance.caraiActive[i].State = isPause;
        }
        for (int i = 0; i < PoolW.Instance.caraiNoActive.Count; i++)
        {
            PoolW.Instance.caraiNoActive[i].State = isPause;
        }

        if (isPause)
        {
            ViewPresenterMono<GameViewPresenter, GameView>.Instance.ShowPanel();
            ViewPresenterMono<GameInfoViewPresenter, GameInfoView>.Instance.ShowPanel();
        }
        else
        {
            ViewPresenterMono<GameViewPresenter, GameView>.Instance.HidePanel();
            ViewPresenterMono<GameInfoViewPresenter, GameInfoView>.Instance.HidePanel();
        }
    }

    /// <summary>
    /// Called with the x position of a passed car. It increments miss, and in story and time maps
    /// it adds 0.15 s to the current second, shows which side the car was passed on, and checks the
    /// pass objective.
    /// </summary>
    public void ShowPass(float x)
    {
        miss++;
        if (MapManager.Instance.currentMap.gameMode == Map.GameMode.STORY || MapManager.Instance.currentMap.gameMode == Map.GameMode.TIME)
        {
            // The bonus goes into the fraction timer rather than passTime, so it delays the next
            // tick instead of adding a whole second.
            timer += 0.15f;
            // A passed car with a larger x than the player counts as the true side for the view.
            if (x > lineCarControl.transform.position.x)
            {
                ViewPresenterMono<GameInfoViewPresenter, GameInfoView>.Instance.ShowPass(true);
            }
            else
            {
                ViewPresenterMono<GameInfoViewPresenter, GameInfoView>.Instance.ShowPass(false);
            }

            ViewPresenterMono<GameInfoViewPresenter, GameInfoView>.Instance.UpdateMiss(targetMiss - miss);
            // Completes only a story map of the Miss type that has not crashed or timed out; for
            // example, targetMiss 30 completes on the 30th pass.
            if (miss >= targetMiss && isMiss && !over)
            {
                GameComplete();
            }
        }
    }

    /// <summary>
    /// Countdown driver called every frame from GameUpdate; endless maps have no clock. Normal mode
    /// takes frame time off timer and ticks passTime down once a second. addTime mode instead
    /// counts passTime up five times as fast.
    /// </summary>
    public void UpdateTime()
    {
        if (MapManager.Instance.currentMap.gameMode == Map.GameMode.ENDLESS)
        {
            return;
        }
        if (!addTime)
        {
            // Example: with timer at 0.01 and a 0.02 s frame, timer becomes -0.01, passTime drops
            // by one, and timer becomes 0.99, so the leftover carries into the next second.
            timer -= Time.deltaTime;
            if (timer <= 0)
            {
                passTime--;
                timer++;
                ViewPresenterMono<GameInfoViewPresenter, GameInfoView>.Instance.UpdateTime(passTime);

                // The countdown sound and the blinking time warning play only in story maps, once,
                // when ten seconds remain.
                if (passTime <= 10 && beforeTen)
                {
                    beforeTen = false;
                    if (MapManager.Instance.currentMap.gameMode == Map.GameMode.STORY)
                    {
                        GamePlay.Instance.countDown.Play();
                        if (!ViewPresenterMono<GameInfoViewPresenter, GameInfoView>.Instance.timeBlink.enabled)
                        {
                            ViewPresenterMono<GameInfoViewPresenter, GameInfoView>.Instance.BeforeTen(true);
                        }
                    }
                }

                // Reaching zero ends the run through CarTimeOver, then sets over so this branch
                // and the objective checks do not fire again.
                if (passTime <= 0 && !over)
                {
                    GamePlay.Instance.countDown.Stop();
                    ViewPresenterMono<GameInfoViewPresenter, GameInfoView>.Instance.timeBlink.enabled = false;
                    CarTimeOver();

                    over = true;
                }
            }
        }
        else
        {
            // Each frame adds five times the frame time, so passTime goes up by one about every
            // 0.2 s; for example, five 0.04 s frames add 1.0.
            timer += Time.deltaTime * 5;
            if (timer >= 1)
            {
                passTime++;
                timer--;
                ViewPresenterMono<GameInfoViewPresenter, GameInfoView>.Instance.UpdateTime(passTime);
            }
        }
    }

    /// <summary>
    /// Turns the boost on or off. Turning it on refills Fuel from the current car, shows the
    /// effect, and adds 50 to MaxSpeed when the car has fuel. Turning it off always takes 50 away,
    /// so MaxSpeed only returns to its old value when each call that added 50 is matched by one off
    /// call.
    /// </summary>
    public void CarFull(bool b)
    {
        lineCarControl.useFull = b;

        if (b)
        {
            // The boost always starts from a full tank, whatever was left before.
            lineCarControl.Fuel = CarManager.Instance.currentCar.Fuel;
            lineCarControl.Eff_Eff.SetActive(true);
            if (lineCarControl.Fuel > 0)
            {
                lineCarControl.fullAudioSource.Play();
                lineCarControl.MaxSpeed += 50F;
                if (!lineCarControl.isMoto)
                {
                    lineCarControl.flame.transform.localPosition = Vector3.zero;
                }
                else
                {
                    lineCarControl.flame.gameObject.SetActive(true);
                }
            }
            else
            {
                // With a zero or negative tank, the flag drops again and neither speed nor sound
                // is changed.
                lineCarControl.useFull = false;
            }
        }
        else
        {
            lineCarControl.Eff_Eff.SetActive(false);
            lineCarControl.fullAudioSource.Stop();
            if (!lineCarControl.isMoto)
            {
                lineCarControl.flame.transform.localPosition = new Vector3(0, 0, 0.7f);
            }
            else
            {
                lineCarControl.flame.SetActive(false);
            }
            // Undoes the +50 applied by CarFull(true).
            lineCarControl.MaxSpeed -= 50F;
        }
    }

    /// <summary>
    /// Resumes after a crash. It re-activates GamePlay, clears over, recentres the car body,
    /// restores normal physics and restarts the engine sound. Complete is not touched here.
    /// </summary>
    public void ContinueGame()
    {
        GamePlay.Instance.gameObject.SetActive(true);
        over = false;
        lineCarControl.Body.transform.localPosition = Vector3.zero;
        lineCarControl.rigi.isKinematic = false;
        lineCarControl.collider.isTrigger = false;
        lineCarControl.lineCarAudio.source.Play();
    }

    /// <summary>
    /// Motorbikes skip the camera easing. For other vehicles, the container is first attached to
    /// tran, and on later frames it is eased toward tran's origin.
    /// </summary>
    void ChangeCameraPosition()
    {
        if (lineCarControl.isMoto)
        {
            return;
        }

        // Setting Transform.parent keeps the world position, so the following frames slide the
        // container smoothly instead of snapping it.
        if (lineCarControl.cameraContnier.parent != tran)
        {
            lineCarControl.cameraContnier.parent = tran;
        }
        else
        {
            // Position and rotation ease by a factor of deltaTime × 10 each frame, about 0.17 at
            // 60 fps, until the container is within 0.001 of the parent's origin.
            if (Vector3.Distance(lineCarControl.cameraContnier.localPosition, Vector3.zero) > 0.001f)
            {
                lineCarControl.cameraContnier.localPosition = Vector3.Lerp(lineCarControl.cameraContnier.transform.localPosition, Vector3.zero, Time.deltaTime * 10);
                lineCarControl.cameraContnier.rotation = Quaternion.Lerp(lineCarControl.cameraContnier.rotation, tran.rotation, Time.deltaTime * 10);
            }
        }
    }

    /// <summary>
    /// Steps to the next camera in cameraParent and wraps back to 0 after the last one. GamePlay is
    /// disabled while tran and the body tilt change.
    /// </summary>
    public void SetCameraParent()
    {
        GamePlay.Instance.enabled = false;

        currentCameraParentIndex++;

        // With four entries, index 3 wraps to 0.
        if (currentCameraParentIndex == cameraParent.Count)
        {
            currentCameraParentIndex = 0;
        }
        tran = cameraParent[currentCameraParentIndex];

        SetCarBodyRotate(currentCameraParentIndex);

        GamePlay.Instance.enabled = true;
    }

    /// <summary>
    /// Picks a camera directly. The index must be valid for cameraParent, from 0 to 3 after
    /// InitPlayer, since no range check is made.
    /// </summary>
    public void SetCameraParent(int index)
    {
        tran = cameraParent[index];
        SetCarBodyRotate(index);
    }

    /// <summary>
    /// Sets the body tilt values for each camera index, with separate values for motorbikes and
    /// other vehicles. Indexes outside 0 to 3 leave the previous values in place.
    /// </summary>
    void SetCarBodyRotate(int index)
    {
        switch (index)
        {
            case 0:
                if (lineCarControl.isMoto)
                {
                    lineCarControl.bodyRotationY = 3f;
                    lineCarControl.bodyRotationX = 0f;
                    lineCarControl.bodyRotationZ = -15f;
                }
                else
                {
                    lineCarControl.bodyRotationY = 3f;
                    lineCarControl.bodyRotationX = 0;
                    lineCarControl.bodyRotationZ = 1.5f;
                }
                break;
            case 1:
                if (lineCarControl.isMoto)
                {
                    lineCarControl.bodyRotationY = 4f;
                    lineCarControl.bodyRotationX = 0;
                    lineCarControl.bodyRotationZ = -5f;
                }
                else
                {
                    lineCarControl.bodyRotationY = 4f;
                    lineCarControl.bodyRotationX = 2f;
                    lineCarControl.bodyRotationZ = 4f;
                }
                break;
            case 2:
                if (lineCarControl.isMoto)
                {
                    lineCarControl.bodyRotationY = 5f;
                    lineCarControl.bodyRotationX = 0;
                    lineCarControl.bodyRotationZ = -15f;
                }
                else
                {
                    lineCarControl.bodyRotationY = 5f;
                    lineCarControl.bodyRotationX = 2f;
                    lineCarControl.bodyRotationZ = 4f;
                }
                break;
            case 3:
                if (lineCarControl.isMoto)
                {
                    lineCarControl.bodyRotationY = 4f;
                    lineCarControl.bodyRotationX = 0f;
                    lineCarControl.bodyRotationZ = -15f;
                }
                else
                {
                    lineCarControl.bodyRotationY = 4f;
                    lineCarControl.bodyRotationX = 2f;
                    lineCarControl.bodyRotationZ = 4f;
                }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Maps the current speed to a score rate per second and updates the high-speed badge. The
    /// bands are: below 60 gives 0, 60 to 99 gives 10, 100 to 149 gives 20, 150 to 199 gives 30,
    /// and 200 or more gives 50. The badge shows from 100 upward.
    /// </summary>
    public void CluScoreAndHighSpeed()
    {
        if (lineCarControl.CurrentSpeed < 60f)
        {
            HideHighSpeedOnce();
            scoreRate = 0;
        }
        else if (lineCarControl.CurrentSpeed >= 60f && lineCarControl.CurrentSpeed < 100f)
        {
            HideHighSpeedOnce();
            scoreRate = 10;
        }
        else if (lineCarControl.CurrentSpeed >= 100f && lineCarControl.CurrentSpeed < 150f)
        {
            ShowHighSpeedOnce();
            scoreRate = 20;
        }
        else if (lineCarControl.CurrentSpeed >= 150f && lineCarControl.CurrentSpeed < 200f)
        {
            ShowHighSpeedOnce();
            scoreRate = 30;
        }
        else if (lineCarControl.CurrentSpeed >= 200f)
        {
            ShowHighSpeedOnce();
            scoreRate = 50;
        }
        // Score grows with time at the band rate; for example, 120 speed (rate 20) for a 0.02 s
        // frame adds 0.4.
        score += Time.deltaTime * scoreRate;
    }

    /// <summary>
    /// The streak counter is cleared only when the badge is actually visible, so the work happens
    /// once per drop below 100.
    /// </summary>
    public void HideHighSpeedOnce()
    {
        if (ViewPresenterMono<GameInfoViewPresenter, GameInfoView>.Instance.ViewComponent.imgHighSpeed.gameObject.activeSelf)
        {
            highSpeedOnce = 0;
            ViewPresenterMono<GameInfoViewPresenter, GameInfoView>.Instance.ViewComponent.imgHighSpeed.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Adds frame time to both the total and the current streak, then shows the streak rounded to
    /// one decimal place, such as 3.4.
    /// </summary>
    public void ShowHighSpeedOnce()
    {
        highSpeedAll += Time.deltaTime;
        highSpeedOnce += Time.deltaTime;
        ViewPresenterMono<GameInfoViewPresenter, GameInfoView>.Instance.ViewComponent.txtHighSpeed.text = Math.Round(highSpeedOnce, 1).ToString();
        if (!ViewPresenterMono<GameInfoViewPresenter, GameInfoView>.Instance.ViewComponent.imgHighSpeed.gameObject.activeSelf)
        {
            ViewPresenterMono<GameInfoViewPresenter, GameInfoView>.Instance.ViewComponent.imgHighSpeed.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Completes a story Prop map once all three collected card counts reach their targets and the
    /// run has not crashed or timed out.
    /// </summary>
    public void CheckPass()
    {
        if (yellow >= targetYellow && green >= targetGreen && blue >= targetBlue && isProp && !over)
        {
            GameComplete();
        }
    }

    /// <summary>
    /// Guard that lets GameComplete run once per run; it also stops CarCollisionOver and
    /// CarTimeOver after a win. Only LoadMaps resets it.
    /// </summary>
    bool Complete = false;
    /// <summary>
    /// Settles a won run. It stops sound and HUD, pays coins including the map award, marks the map
    /// complete, adds map experience and levels up, fills the over screen, and in story mode
    /// unlocks and selects the next map.
    /// </summary>
    public void GameComplete()
    {
        if (Complete)
        {
            return;
        }
        Complete = true;
        GamePlay.Instance.countDown.enabled = false;
        lineCarControl.lineCarAudio.source.enabled = false;
        ViewPresenterMono<GameViewPresenter, GameView>.Instance.HidePanel();
        ViewPresenterMono<GameInfoViewPresenter, GameInfoView>.Instance.HidePanel();
        // Coins must be computed before AddCoins and before OverArgs, which read the coin fields.
        CluCoins(true);
        PlayerManager.Instance.AddCoins(coins);
        if (!MapManager.Instance.currentMap.Complete)
        {
            MapManager.Instance.currentMap.Complete = true;
        }
        PlayerManager.Instance.player.CurrentExp += MapManager.Instance.currentMap.exp;
        UpPlayerLevel();

        // The arguments are built while currentMap is still the completed map; the unlock below
        // changes currentMap afterwards. highLevel therefore counts unlocked maps before the next
        // one unlocks.
        OverArgs args = new OverArgs();
        args.score = score;
        args.coins = coins;
        args.dis = distance;
        args.miss = miss;
        args.highSpeed = highSpeedAll;
        args.missCoins = missCoins;
        args.disCoins = distanceCoins;
        args.highSpeedCoins = highSpeedAllCoins;
        args.awardCoins = awardCoins;
        args.currentMapID = MapManager.Instance.currentMap.Id;
        args.highLevel = PlayerManager.Instance.MapLevel;
        args.lastLevel = lastLevel;
        args.lastExp = lastExp;
        args.lastNeedExp = lastNeedExp;
        args.currentLevel = PlayerManager.Instance.player.CurLevel;
        args.currentExp = PlayerManager.Instance.player.CurrentExp;
        args.currentNeedExp = PlayerManager.Instance.player.needExp;
        ViewPresenterMono<OverViewPresenter, OverView>.Instance.UpdateOverInfo(args);
        ViewPresenterMono<OverViewPresenter, OverView>.Instance.ViewComponent.TextDict["txtOver"].text = "COMPLETE";
        ViewPresenterMono<OverViewPresenter, OverView>.Instance.ViewComponent.ViewObject.SetActive(true);
        // The coroutine runs on GameContext.gameContext because GameMgr is a plain class and
        // cannot start coroutines itself.
        GameContext.gameContext.StartCoroutine(ShowWin());

        // The bound keeps the last map from indexing past mapList; for example, with 61 maps, Id
        // 60 unlocks nothing.
        if (MapManager.Instance.currentMap.gameMode == Map.GameMode.STORY)
        {
            if (MapManager.Instance.currentMap.Id < MapManager.Instance.mapList.Count - 1)
            {
                MapManager.Instance.mapList[MapManager.Instance.currentMap.Id + 1].Locked = false;
                MapManager.Instance.currentMap = MapManager.Instance.mapList[MapManager.Instance.currentMap.Id + 1];
            }
        }
    }

    /// <summary>
    /// Waits one second so the over text can show, then hands Win to GameManager.GameOver.
    /// </summary>
    IEnumerator ShowWin()
    {
        yield return new WaitForSeconds(1f);
        GameManager.GameOver(Win);
    }

    private void Win()
    {
        ViewPresenterMono<OverViewPresenter, OverView>.Instance.Show(true, false);
    }

    /// <summary>
    /// Coin breakdown filled by CluCoins and copied into OverArgs for the over screen.
    /// </summary>
    public int missCoins;

    public int distanceCoins;

    public int highSpeedAllCoins;

    public int awardCoins;

    /// <summary>
    /// Settles a crash, where obj is the object hit and may be null. It is ignored after a win. It
    /// sets over, shakes the camera on the two car-mounted views, pays coins without the award,
    /// gives experience and best scores in endless and time maps, then shows the failed screen.
    /// </summary>
    public void CarCollisionOver(GameObject obj)
    {
        if (Complete)
        {
            return;
        }
        over = true;

        // Only indexes 0 and 1, the car's own follow points, shake.
        if (currentCameraParentIndex < 2)
        {
            GamePlay.Instance.CameraShake();
        }

        lineCarControl.lineCarAudio.source.enabled = false;
        CluCoins(false);

        PlayerManager.Instance.AddCoins(coins);

        // Endless and time maps each keep separate best scores for GameWay One and Two; other
        // gameWay values record nothing.
        if (MapManager.Instance.currentMap.gameMode == Map.GameMode.ENDLESS)
        {
            // Ten experience points per whole 1000 units of distance; for example, 2500 gives 20,
            // and 999 gives 0, so leveling is skipped.
            int thousands = (int)(distance * 0.001f);
            int exp = thousands * 10;
            if (exp != 0)
            {
                PlayerManager.Instance.player.CurrentExp += exp;
                UpPlayerLevel();
            }
            if (MapManager.Instance.currentMap.gameWay == Map.GameWay.One)
            {
                if (score > PlayerManager.Instance.player.EndLessOneScore)
                {
                    PlayerManager.Instance.player.EndLessOneScore = score;
                }
            }
            else if (MapManager.Instance.currentMap.gameWay == Map.GameWay.Two)
            {
                if (score > PlayerManager.Instance.player.EndLessTwoScore)
                {
                    PlayerManager.Instance.player.EndLessTwoScore = score;
                }
            }
        }
        else if (MapManager.Instance.currentMap.gameMode == Map.GameMode.TIME)
        {
            int thousands = (int)(distance * 0.001f);
            int exp = thousands * 10;
            if (exp != 0)
            {
                PlayerManager.Instance.player.CurrentExp += exp;
                UpPlayerLevel();
            }
            if (MapManager.Instance.currentMap.gameWay == Map.GameWay.One)
            {
                if (score > PlayerManager.Instance.player.TimeOneScore)
                {
                    PlayerManager.Instance.player.TimeOneScore = score;
                }
            }
            else if (MapManager.Instance.currentMap.gameWay == Map.GameWay.Two)
            {
                if (score > PlayerManager.Instance.player.TimeTwoScore)
                {
                    PlayerManager.Instance.player.TimeTwoScore = score;
                }
            }
        }

        OverArgs args = new OverArgs();
        args.score = score;
        args.coins = coins;
        args.dis = distance;
        args.miss = miss;
        args.highSpeed = highSpeedAll;
        args.missCoins = missCoins;
        args.disCoins = distanceCoins;
        args.highSpeedCoins = highSpeedAllCoins;
        args.awardCoins = awardCoins;
        args.currentMapID = MapManager.Instance.currentMap.Id;
        args.highLevel = PlayerManager.Instance.MapLevel;
        args.lastLevel = lastLevel;
        args.lastExp = lastExp;
        args.lastNeedExp = lastNeedExp;
        args.currentLevel = PlayerManager.Instance.player.CurLevel;
        args.currentExp = PlayerManager.Instance.player.CurrentExp;
        args.currentNeedExp = PlayerManager.Instance.player.needExp;
        ViewPresenterMono<OverViewPresenter, OverView>.Instance.UpdateOverInfo(args);
        // Unity's bool conversion is false for both null and destroyed objects, so only a live AI
        // car is sent back to the pool.
        if (obj)
        {
            PoolW.Instance.HideAICar(obj);
        }

        GamePlay.Instance.countDown.enabled = false;
        lineCarControl.lineCarAudio.source.enabled = false;

        SoundManager.Instance.PlayAudio(MusicName.Failed);
        SoundManager.Instance.StopBGM();
        ViewPresenterMono<OverViewPresenter, OverView>.Instance.ViewComponent.TextDict["txtOver"].text = "FAILED";
        ViewPresenterMono<OverViewPresenter, OverView>.Instance.ViewComponent.ViewObject.SetActive(true);
        GameContext.gameContext.StartCoroutine(ShowOver());
    }

    /// <summary>
    /// After one second, the over panel's ShowPanel is passed to GameManager.GameOver as the
    /// callback.
    /// </summary>
    IEnumerator ShowOver()
    {
        yield return new WaitForSeconds(1f);
        GameManager.GameOver(ViewPresenterMono<OverViewPresenter, OverView>.Instance.ShowPanel);
    }

    /// <summary>
    /// Settles a countdown that ran out; it is ignored after a win. Coins exclude the award, and
    /// experience and best scores are recorded only for time maps, so a story map that times out
    /// gives coins alone.
    /// </summary>
    void CarTimeOver()
    {
        if (Complete)
        {
            return;
        }
        lineCarControl.lineCarAudio.source.enabled = false;
        CluCoins(false);

        PlayerManager.Instance.AddCoins(coins);

        // Same distance rule as a crash: 10 experience per full 1000 units.
        if (MapManager.Instance.currentMap.gameMode == Map.GameMode.TIME)
        {
            int thousands = (int)(distance * 0.001f);
            int exp = thousands * 10;
            if (exp != 0)
            {
                PlayerManager.Instance.player.CurrentExp += exp;
                UpPlayerLevel();
            }
            if (MapManager.Instance.currentMap.gameWay == Map.GameWay.One)
            {
                if (score > PlayerManager.Instance.player.TimeOneScore)
                {
                    PlayerManager.Instance.player.TimeOneScore = score;
                }
            }
            else if (MapManager.Instance.currentMap.gameWay == Map.GameWay.Two)
            {
                if (score > PlayerManager.Instance.player.TimeTwoScore)
                {
                    PlayerManager.Instance.player.TimeTwoScore = score;
                }
            }
        }

        OverArgs args = new OverArgs();
        args.score = score;
        args.coins = coins;
        args.dis = distance;
        args.miss = miss;
        args.highSpeed = highSpeedAll;
        args.missCoins = missCoins;
        args.disCoins = distanceCoins;
        args.highSpeedCoins = highSpeedAllCoins;
        args.awardCoins = awardCoins;
        args.currentMapID = MapManager.Instance.currentMap.Id;
        args.highLevel = PlayerManager.Instance.MapLevel;
        args.lastLevel = lastLevel;
        args.lastExp = lastExp;
        args.lastNeedExp = lastNeedExp;
        args.currentLevel = PlayerManager.Instance.player.CurLevel;
        args.currentExp = PlayerManager.Instance.player.CurrentExp;
        args.currentNeedExp = PlayerManager.Instance.player.needExp;
        ViewPresenterMono<OverViewPresenter, OverView>.Instance.UpdateOverInfo(args);
        ViewPresenterMono<OverViewPresenter, OverView>.Instance.ViewComponent.TextDict["txtOver"].text = "FAILED";
        ViewPresenterMono<OverViewPresenter, OverView>.Instance.ViewComponent.ViewObject.SetActive(true);
        GameContext.gameContext.StartCoroutine(ShowTimeOver());
    }

    /// <summary>
    /// After one second, the over view is shown directly with the arguments (false, true), without
    /// GameManager.GameOver.
    /// </summary>
    IEnumerator ShowTimeOver()
    {
        yield return new WaitForSeconds(1f);
        ViewPresenterMono<OverViewPresenter, OverView>.Instance.Show(false, true);
    }

    /// <summary>
    /// Splits the run's coins into parts and sums them into coins. Only a win adds the map award.
    /// </summary>
    private void CluCoins(bool isWin)
    {
        missCoins = miss * 20;
        distanceCoins = (int)(distance * 0.1f);
        // The cast applies before the multiply, so whole seconds count: 7.8 s gives 70.
        highSpeedAllCoins = (int)highSpeedAll * 10;

        if (isWin)
        {
            awardCoins = MapManager.Instance.currentMap.award;
        }
        else
        {
            awardCoins = 0;
        }

        // Example: miss 3, distance 1234.5, 7.8 s at high speed and award 500 give 60 + 123 + 70 +
        // 500 = 753.
        coins = missCoins + distanceCoins + highSpeedAllCoins + awardCoins;
    }

    /// <summary>
    /// Spends experience on levels while CurrentExp is at least needExp, calling itself once per
    /// level gained. For example, with 250 experience and needExp 100, it gives two levels and
    /// leaves 50.
    /// </summary>
    public bool UpPlayerLevel()
    {
        if (PlayerManager.Instance.player.CurrentExp >= PlayerManager.Instance.player.needExp)
        {
            PlayerManager.Instance.player.CurrentExp -= PlayerManager.Instance.player.needExp;
            PlayerManager.Instance.player.CurLevel++;
            return UpPlayerLevel();
        }

        return false;
    }

    /// <summary>
    /// Full tank value of the current car, set in InitPlayer.
    /// </summary>
    float fuelTime;

    /// <summary>
    /// Time gathered since the last HUD refresh in GameUpdate.
    /// </summary>
    float infoTimer = 0;

    /// <summary>
    /// Points per second for the current speed band, set in CluScoreAndHighSpeed.
    /// </summary>
    int scoreRate = 0;
}

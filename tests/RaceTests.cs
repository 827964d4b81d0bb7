/*
 * Tests a race from the garage to the result screen. StartRace resets the game, seeds
 * UnityEngine.Random, picks a mission and goes through the screens to Play. The tests then hold
 * the on-screen buttons frame by frame through the host. Drive and Crash steer the car by reading
 * traffic from PoolW.caraiActive and card positions from the host. They press btnThrottle,
 * btnBrake, btnLeft and btnRight, and EngineHost.Frame advances the game once per loop. The tests
 * check GameMgr's run counters, the Player's save and the HUD text. Tests that need a clear road
 * call NoTraffic after the race has started.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The race scenes: the chosen car, controls, traffic, missions and modes, pause and result screens,
// each started from the menu as a new user would, through the host, then the rules of winning,
// crashing, timing out, boosting and levelling up.
public class RaceTests : GameTest
{
    /// <summary>
    /// These are the x centres of the four lanes, 4 apart. Gap counts a car in a lane when it is
    /// within 2.6 of the lane's centre, so a car centred in one lane is 4 away from the next centre
    /// and is not counted there.
    /// </summary>
    static readonly float[] Lanes = { -6f, -2f, 2f, 6f };

    /// <summary>
    /// Read through GameMgr on every use rather than kept, because a restart makes a new race.
    /// </summary>
    static LineCarControl Car { get { return GameMgr.Instance.lineCarControl; } }
    static float X { get { return Car.transform.position.x; } }

    // Menu → cars → maps → Play on the current mission (after `before` ran in the garage).
    static string StartRace(int mission = 0, Action before = null)
    {
        Host.Setup();
        // Seeding after Setup makes the random draws of the race the same on every run.
        UnityEngine.Random.InitState(5);
        // The mission is unlocked and made current before the garage opens. Two Next clicks and
        // Play then start it without picking it on the map screen.
        MapManager.Instance.mapList[mission].Locked = false;
        MapManager.Instance.currentMap = MapManager.Instance.mapList[mission];
        Run("click btnPlay");
        if (before != null) before();
        Run("click btnNext", "click btnNext", "click btnPlay");
        return Run("wait 0.1");
    }

    static void NoTraffic()
    {
        // Setting aiNum to 0 and hiding every active car clears the road. The loop runs over a
        // copy, so it does not depend on whether HideAICar changes caraiActive.
        GameMgr.Instance.aiNum = 0;
        foreach (AICar car in PoolW.Instance.caraiActive.ToArray()) PoolW.Instance.HideAICar(car.gameObject);
    }

    static void Hold(string button, bool on)
    {
        if (on) EngineHost.PointerDown(button); else EngineHost.PointerUp(button);
    }

    // Distance to the nearest traffic car ahead in that lane (capped at 80).
    static float Gap(float lane)
    {
        // Cars up to 5 behind still count, and give a gap below zero. So a car alongside, or just
        // behind, blocks the lane for steering and braking.
        float z = Car.transform.position.z;
        return PoolW.Instance.caraiActive.Where(a => Math.Abs(a.transform.position.x - lane) < 2.6f && a.transform.position.z > z - 5)
            .Select(a => a.transform.position.z - z).DefaultIfEmpty(80).Min();
    }

    // Drives until done: heads for the next card, else the lane clear the furthest, crossing only
    // lanes with room, using btnLeft/btnRight; keeps to 110 km/h and brakes when boxed in.
    static void Drive(Func<bool> done, float seconds = 60)
    {
        // The loop stops once done returns true, or after seconds*30 frames (1800 for the default
        // 60).
        for (int i = 0; i < seconds * 30 && !done(); i++)
        {
            float z = Car.transform.position.z;
            PropCard card = EngineHost.FindAll<PropCard>().Where(c => c.transform.position.z > z)
                .OrderBy(c => c.transform.position.z).FirstOrDefault();
            // A lane is a candidate only if every lane between the car and it, widened by 2 on
            // each side, has a gap over 15. Each candidate scores its gap capped at 60, plus 100
            // if the next card is within 1 of it, minus its distance from X. Example: at X = -2
            // with a clear road, lane 2 holding the card scores 60+100-4 = 156, and lane -2 scores
            // 60. If no lane qualifies, the nearest lane is kept.
            float want = Lanes.Where(l => Lanes.Where(c => c > Math.Min(X, l) - 2 && c < Math.Max(X, l) + 2).All(c => Gap(c) > 15))
                .OrderByDescending(l => Math.Min(Gap(l), 60) + (card && Math.Abs(card.transform.position.x - l) < 1 ? 100 : 0) - Math.Abs(l - X))
                .DefaultIfEmpty(Lanes.OrderBy(l => Math.Abs(l - X)).First()).First();
            // When the car is between lanes, both neighbouring lanes are within 2.5, so the closer
            // car of the two sets the gap.
            float gap = Lanes.Where(l => Math.Abs(l - X) < 2.5f).Select(Gap).Min();
            // Throttle is held only with more than 25 clear and below 110 km/h. Brake is held when
            // under 25 clear above 50 km/h, or under 10 clear at any speed, since && binds tighter
            // than ||.
            Hold("btnThrottle", gap > 25 && Car.CurrentSpeed < 110);
            Hold("btnBrake", gap < 25 && Car.CurrentSpeed > 50 || gap < 10);
            // The car steers only when it is more than 0.15 from the target, so it does not swing
            // from side to side around the lane centre.
            Hold("btnLeft", want < X - 0.15f);
            Hold("btnRight", want > X + 0.15f);
            EngineHost.Frame();
        }
        // Brake and steering are released when the loop ends, and the throttle is left as it was.
        Hold("btnBrake", false);
        Hold("btnLeft", false);
        Hold("btnRight", false);
    }

    // Steers into the lane of the nearest car ahead until it is hit.
    static void Crash()
    {
        Hold("btnThrottle", true);
        float speed = 0;
        // The loop stops when the game is over, or after 600 frames. It also stops when the car
        // was above 30 km/h and is now at 0, which catches a hit that does not end the race.
        for (int i = 0; i < 600 && !GameMgr.Instance.over && !(speed > 30 && Car.CurrentSpeed == 0); i++)
        {
            speed = Car.CurrentSpeed;
            // The nearest car ahead by z is the target. Steering stops once the car is within 0.3
            // of its x.
            AICar ahead = PoolW.Instance.caraiActive.Where(a => a.transform.position.z > Car.transform.position.z)
                .OrderBy(a => a.transform.position.z).FirstOrDefault();
            Hold("btnLeft", ahead && ahead.transform.position.x < X - 0.3f);
            Hold("btnRight", ahead && ahead.transform.position.x > X + 0.3f);
            EngineHost.Frame();
        }
        Hold("btnLeft", false);
        Hold("btnRight", false);
    }

    static Text Hud(string name)
    {
        // Looks up a HUD Text by name in the game-info view's TextDict.
        return ViewPresenterMono<GameInfoViewPresenter, GameInfoView>.Instance.ViewComponent.TextDict[name];
    }

    static bool Complete() { return Host.Screen().Contains("txtTitle: COMPLETE"); }

    [Fact]
    public void RaceStartsWithChosenCarAndHud()
    {
        // Before the race, 20000 coins pay for the second car, its speed upgrade and red paint.
        // The spawned car is its clone, with the speed value for level 2 (index 1) and
        // acceleration still at index 0.
        string screen = StartRace(0, () =>
        {
            Player.Coins = 20000;
            Run("click btnNextCar", "click btnBuy", "click btnUpSpeed", "click btnShowColor", "click btnPaint1", "click btnApplyColor");
        });
        Assert.Equal("Car1(Clone)", Car.name);
        Assert.Equal(GameData.carSpeed[1][1], Car.MaxSpeed);
        Assert.Equal(GameData.carAcc[1][0], Car.Acc);
        Assert.Equal(Color.red, Car.GetComponent<PlayShare>().bodyMaterial.GetColor("_DiffuseColor"));
        foreach (string line in new[] { "txtTime: 60", "txtSpeed: 0 km/h", "txtGear: 1", "txtDistance: 0 m", "txtScore: 0",
            "txtTarget: COLLECT 2 YELLOW 1 GREEN 0 BLUE", "txtYellow: 0/2", "txtNosNum: x3" })
            Assert.Contains(line, screen);
    }

    [Fact]
    public void Controls()
    {
        StartRace();
        NoTraffic();
        // After three seconds of throttle on an empty road the speed is between 59 and 62 km/h,
        // and the gearbox has moved to second.
        Run("down btnThrottle", "wait 3");
        Assert.InRange(Car.CurrentSpeed, 59, 62);
        Assert.Contains("txtGear: 2", Host.Screen());
        float x = X;
        Run("down btnRight", "wait 0.5", "up btnRight");
        Assert.True(X > x + 1);
        x = X;
        Run("down btnLeft", "wait 0.5", "up btnLeft");
        Assert.True(X < x - 1);
        float speed = Car.CurrentSpeed;
        Run("up btnThrottle", "down btnBrake", "wait 1", "up btnBrake");
        // With the throttle up, one second of braking takes off Car.Brake, and up to 3 more.
        Assert.InRange(Car.CurrentSpeed, speed - Car.Brake - 3, speed - Car.Brake);

        // Control 0 from the pause settings is tilt, so a tilt of 0.5 for half a second moves the
        // car right.
        Run("click btnPause", "click btnShowSet", "select dropControl 0", "click btnClose", "click btnResume", "down btnThrottle");
        x = X;
        Run("tilt 0.5", "wait 0.5", "tilt 0");
        Assert.True(X > x + 1);

        // A boost uses one nos (3 to 2) and raises the top speed from 160 to 210. The fill bar
        // drains while the boost lasts. By 3.5 seconds after the press the boost has ended, the
        // top speed is 160 again and the bar is full.
        Run("down btnFull");
        Assert.Equal(2, Player.Nos);
        Assert.Equal(210, Car.MaxSpeed);
        Assert.Contains("txtNosNum: x2", Run("up btnFull", "wait 1"));
        Assert.True(ViewPresenterMono<GameViewPresenter, GameView>.Instance.ViewComponent.imgFull.fillAmount < 0.8f);
        Run("wait 2.5");
        Assert.False(GameMgr.Instance.useFull);
        Assert.Equal(160, Car.MaxSpeed);
        Assert.Equal(1, ViewPresenterMono<GameViewPresenter, GameView>.Instance.ViewComponent.imgFull.fillAmount);

        // The horn button toggles the car's light, and the camera button moves the camera to
        // follow point index 1.
        bool light = Car.carLight.activeSelf;
        Run("down btnHorn", "up btnHorn");
        Assert.NotEqual(light, Car.carLight.activeSelf);
        Run("down btnCamera", "up btnCamera");
        Assert.Equal(1, GameMgr.Instance.currentCameraParentIndex);
        Assert.Same(Car.cameraFollow2, Car.cameraContnier.parent);
    }

    [Fact]
    public void TrafficNearMissAndCrash()
    {
        // Mission 2 needs 5 near misses. Traffic starts over 20 ahead of the car and moves forward
        // by aiSpeed each second, checked to one decimal place.
        StartRace(2);
        Assert.Contains("txtMissLeft: 5", Run("wait 1"));
        AICar first = PoolW.Instance.caraiActive[0];
        Assert.All(PoolW.Instance.caraiActive, a => Assert.True(a.transform.position.z > Car.transform.position.z + 20));
        float z = first.transform.position.z;
        Run("wait 1");
        Assert.Equal(z + GameMgr.Instance.aiSpeed, first.transform.position.z, 1);

        Drive(() => GameMgr.Instance.miss > 0);
        Assert.False(GameMgr.Instance.over);
        Assert.Contains("NEAR MISS", Host.Screen());
        // The HUD counts down the misses left, 5 minus those made.
        Assert.Equal((5 - GameMgr.Instance.miss).ToString(), Hud("txtMissLeft").text);

        Crash();
        Assert.Contains("txtOver: FAILED", Host.Screen());
        Run("wait 3");
        // About 3 seconds after the failure, the coins picked up in the run are added to the 3000
        // the player started with.
        Assert.Equal(3000 + GameMgr.Instance.coins, Player.Coins);
        Assert.Contains("txtCoins: " + GameMgr.Instance.coins, Host.Screen());
    }

    [Fact]
    public void CareerMissionsCompleteAndUnlockTheNext()
    {
        StartRace(0);
        NoTraffic();
        // The 40 exp won, counted once, cross two levels (100 and 200 exp), carrying the rest over.
        Player.CurrentExp = 270;
        // Mission 0 is complete after 2 yellow and 1 green cards, and it pays a 300 award.
        Drive(() => GameMgr.Instance.yellow >= 2 && GameMgr.Instance.green >= 1);
        Assert.Contains("txtOver: COMPLETE", Host.Screen());
        Run("wait 3");
        Assert.True(MapManager.Instance.mapList[0].Complete);
        Assert.Equal(3000 + GameMgr.Instance.coins, Player.Coins);
        Assert.Equal(300, GameMgr.Instance.awardCoins);
        Assert.Equal(3, Player.CurLevel);
        Assert.Equal(10, Player.CurrentExp);
        Assert.False(MapManager.Instance.mapList[1].Locked);
        Assert.Contains("txtAwardc: 300", Host.Screen());

        // Next on the result screen starts the next mission, whose goal is 1000 m.
        Assert.Contains("txtTarget: DRIVE 1000 m", Run("click btnNext", "wait 0.1"));
        NoTraffic();
        Drive(Complete);
        Assert.True(GameMgr.Instance.distance >= 1000);
        Assert.Equal(55, Player.CurrentExp);
        Assert.Equal(2, MapManager.Instance.currentMap.Id);

        // Completing the near-miss mission unlocks mapList[3].
        Assert.Contains("txtTarget: 5 NEAR MISSES", Run("wait 2.5", "click btnNext", "wait 0.1"));
        Drive(() => GameMgr.Instance.miss == 5);
        Assert.Contains("txtOver: COMPLETE", Host.Screen());
        Assert.False(MapManager.Instance.mapList[3].Locked);
    }

    [Fact]
    public void EndlessAndTimeTrialKeepTheBestScore()
    {
        Host.Setup();
        // An endless run has no timer, so txtTime shows "--". A crash ends it, and the run's score
        // becomes the one-way endless best.
        Player.CurLevel = 2;
        string screen = Run("click btnPlay", "click btnNext", "click btnENDLESS", "click btnOneWay", "click btnNext",
            "click btnSecne0", "click btnWeatherDay", "click btnPlay", "wait 3");
        Assert.Contains("txtTime: --", screen);
        Assert.Contains("txtTarget: ENDLESS", screen);
        Drive(() => GameMgr.Instance.score > 50);
        Crash();
        Assert.True(Player.EndLessOneScore > 50);
        Assert.Equal(GameMgr.Instance.score, Player.EndLessOneScore);

        Run("wait 3", "click btnMenu", "wait 0.1", "click btnNext", "click btnTIMETRIAL", "click btnOneWay", "click btnNext", "click btnPlay", "wait 0.5");
        Assert.Equal(Map.GameMode.TIME, MapManager.Instance.currentMap.gameMode);
        Assert.Contains("txtTime: " + MapManager.Instance.currentMap.passTime, Host.Screen());
        // In a one-way time trial the timer starts from the map's passTime, and a crash stores the
        // score as the one-way time best.
        Drive(() => GameMgr.Instance.score > 20);
        Crash();
        float oneWay = Player.TimeOneScore;
        Assert.Equal(GameMgr.Instance.score, oneWay);

        // A two-way time trial that runs out of time keeps its score as the two-way best.
        Player.CurLevel = GameData.timeTwoWayLockedLevel;
        Run("wait 3", "click btnMenu", "wait 0.1", "click btnNext", "click btnTIMETRIAL", "click btnTwoWay", "click btnNext", "click btnPlay", "wait 0.5");
        NoTraffic();
        // Shortening passTime to 6 lets 8 seconds of driving run out the clock. The two-way best
        // changes and the one-way best stays as it was. The map screen then shows the whole-number
        // part of that score.
        GameMgr.Instance.passTime = 6;
        Assert.Contains("txtTitle: FAILED", Run("down btnThrottle", "wait 8"));
        Assert.True(GameMgr.Instance.score > 0);
        Assert.Equal(GameMgr.Instance.score, Player.TimeTwoScore);
        Assert.Equal(oneWay, Player.TimeOneScore);
        Assert.Contains("txtHighestScore: " + (int)GameMgr.Instance.score, Run("wait 3", "click btnMenu", "wait 0.1", "click btnNext", "click btnTIMETRIAL", "click btnTwoWay"));
    }

    [Fact]
    public void Pause()
    {
        StartRace();
        Run("down btnThrottle", "wait 1");
        Assert.Contains("txtPause: PAUSED", Run("click btnPause"));
        // Pausing disables GamePlay. The car and traffic keep their z, and the HUD speed label is
        // hidden.
        Assert.False(GamePlay.Instance.enabled);
        float z = Car.transform.position.z, ai = PoolW.Instance.caraiActive[0].transform.position.z;
        Assert.DoesNotContain("txtSpeed", Run("wait 1"));
        Assert.Equal(z, Car.transform.position.z);
        Assert.Equal(ai, PoolW.Instance.caraiActive[0].transform.position.z);
        NoTraffic();

        // Settings changed from the pause menu take effect at once. Mirrors off disables the back
        // camera, camera 2 sets follow index 2, and control 2 turns on wheel control.
        Run("click btnShowSet", "click btnSound", "click btnMirrors", "select dropCamera 2", "select dropControl 2", "click btnClose");
        Assert.True(SetManager.Instance.SoundMute);
        Assert.False(Car.backCamera.enabled);
        Assert.Equal(2, GameMgr.Instance.currentCameraParentIndex);
        Assert.True(Car.wheelControl);
        Run("click btnRank", "click btnLevel", "click btnGame1");
        Assert.Contains("OpenURL https://play.google.com/store/apps/details?id=com.example.game.one", string.Join("\n", EngineHost.Log));

        // The nos packs open when boosting without nos.
        Player.Nos = 0;
        // Boosting with no nos opens the nos packs. Pack 0 gives 5 nos for 1000 coins (3000 to
        // 2000), pack 2 costs more than is left, and the free button adds 3 more, for 8.
        Assert.Contains("txtNos0: 5 NOS 1000 COINS", Run("click btnResume", "down btnFull", "up btnFull"));
        Run("click btnNos0");
        Assert.Equal(5, Player.Nos);
        Assert.Equal(2000, Player.Coins);
        Assert.Contains("txtTip: not enough coins", Run("click btnNos2"));
        Run("click btnGetFreeNos");
        Assert.Equal(8, Player.Nos);
        Run("click btnNosResume");

        Assert.Contains("txtNosNum: x8", Run("click btnResume", "wait 0.5"));
        Assert.True(Car.transform.position.z > z);
        Assert.Same(GamePlay.Instance.CameraFollow3, Car.cameraContnier.parent);

        GamePlay old = GamePlay.Instance;
        // Restart reloads the race with a new GamePlay, the mission 0 scene and a full 60-second
        // timer. Menu then returns to the garage on the cars screen.
        Run("click btnPause", "click btnRestart", "wait 0.1");
        Assert.NotSame(old, GamePlay.Instance);
        Assert.Equal("Play00", SceneManager.GetActiveScene().name);
        Assert.Contains("txtTime: 60", Host.Screen());

        Run("click btnPause", "click btnMenu", "wait 0.1");
        Assert.Equal("Garage", SceneManager.GetActiveScene().name);
        Assert.NotNull(EngineHost.Find<Button>("btnUpSpeed"));
    }

    [Fact]
    public void ResultScreen()
    {
        StartRace();
        // Driving past 100 m and crashing fails the mission. The result screen then enables
        // Restart and offers no Next.
        Drive(() => GameMgr.Instance.distance > 100);
        Crash();
        Run("wait 1.2");
        Assert.Contains("txtRate: RATE US?", Run("click btnCancel", "wait 2"));
        Assert.True(EngineHost.Find<Button>("btnRestart").interactable);
        Assert.Null(EngineHost.Find<Button>("btnNext"));

        int coins = Player.Coins;
        // The free button on this result screen leaves the coin total unchanged.
        Run("click btnFree");
        Assert.Equal(coins, Player.Coins);
        // Both submits use the player's map level.
        int level = PlayerManager.Instance.MapLevel;
        Assert.Contains("Leaderboard 1: submit " + level, Run("click btnRank"));
        Assert.Contains("Achievements: submit level " + level, Run("click btnLevel"));
        string store = "OpenURL https://play.google.com/store/apps/details?id=com.racing.moto.fever.iracing";
        Assert.Contains(store, Run("click btnRate"));
        Assert.Contains(store, Run("click btnShare"));
        Assert.DoesNotContain("txtRate", Run("click btnClose"));

        GamePlay old = GamePlay.Instance;
        Assert.Contains("txtTime: 60", Run("click btnRestart", "wait 0.1"));
        Assert.NotSame(old, GamePlay.Instance);

        Crash();
        Run("wait 3", "click btnMenu", "wait 0.1");
        Assert.Equal("Garage", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void GoalCompletesOnlyOnceAndACrashAfterItIsIgnored()
    {
        // Mission 1 completes at 1000 m. Traffic is turned back on after the goal, and a crash
        // then stops the car, but it pays no coins or exp and the title stays COMPLETE.
        StartRace(1);
        NoTraffic();
        Drive(Complete);
        int coins = Player.Coins;
        float exp = Player.CurrentExp;
        Run("wait 2");
        Assert.True(GameMgr.Instance.distance > 1050);
        GameMgr.Instance.aiNum = 10;
        Crash();
        Assert.Equal(0, Car.CurrentSpeed);
        Assert.Equal(coins, Player.Coins);
        Assert.Equal(exp, Player.CurrentExp);
        Assert.Contains("txtTitle: COMPLETE", Run("wait 2"));
    }

    [Fact]
    public void TimeoutFiresOnce()
    {
        StartRace();
        NoTraffic();
        // With 3 seconds on the clock, the last-ten-seconds warning shows at 1.5 seconds and is
        // gone when time runs out. The coins are paid once at the failure, and the result screen
        // adds nothing more.
        GameMgr.Instance.passTime = 3;
        Assert.Contains("txtTen: LAST 10 SECONDS", Run("down btnThrottle", "wait 1.5"));
        Assert.DoesNotContain("txtTen", Run("wait 1.5"));
        Assert.Contains("txtOver: FAILED", Host.Screen());
        int coins = Player.Coins;
        Assert.Equal(3000 + GameMgr.Instance.coins, coins);
        Assert.Contains("txtTitle: FAILED", Run("wait 3"));
        Assert.Equal(coins, Player.Coins);
    }

    [Fact]
    public void BoostOnlyWithNos()
    {
        StartRace();
        // With no nos, the boost press neither starts a boost nor raises the 160 top speed, and it
        // shows the pause view's nos image.
        Player.Nos = 0;
        Run("down btnThrottle", "down btnFull");
        Assert.False(GameMgr.Instance.useFull);
        Assert.Equal(160, Car.MaxSpeed);
        Assert.True(ViewPresenterMono<PauseViewPresenter, PauseView>.Instance.ViewComponent.ImgDict["imgNos"].IsActive());
    }
}

/*
 * Drives the garage screens as a player would, through host commands: "click" and "select" act on
 * named buttons and dropdowns, and "wait" lets time pass. Each test checks the screen text that
 * Run or Host.Screen returns, and also the game's singletons: Player, CarManager, MapManager and
 * SetManager. Every test calls Host.Setup first, so each one starts with a new player who has 3000
 * coins, 2 tickets and 3 nos on the first car. Some tests write Player or car fields directly to
 * reach a state quickly, then check how the screens react to it.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The garage scene: menu, cars, maps, settings, shop and share screens, each started as a new user
// would, through the host, then the rules of buying, upgrading and unlocking.
public class GarageTests : GameTest
{
    /// <summary>
    /// Counts an element as shown when the host finds either a Text or a Button with that name, so
    /// the same check works for labels and for buttons.
    /// </summary>
    static bool Shown(string name)
    {
        return EngineHost.Find<Text>(name) != null || EngineHost.Find<Button>(name) != null;
    }

    [Fact]
    public void StartShowsTheMenu()
    {
        // No command has run yet, so these checks cover only the state that Setup leaves.
        Host.Setup();
        Assert.Equal(GameState.HOME, GameMgr.Instance.GameState);
        Assert.Contains("txtTitle: STREET RACING", Host.Screen());
        Assert.True(Shown("btnPlay"));
    }

    [Fact]
    public void MenuButtons()
    {
        Host.Setup();
        // The host logs every outside call. Joining the log into one string lets Contains search
        // all the entries at once.
        Run("click btnRate", "click btnShare", "click btnGame1", "click btnGame2", "click btnRank", "click btnLevel");
        string log = string.Join("\n", EngineHost.Log);
        Assert.Contains("OpenURL https://play.google.com/store/apps/details?id=com.racing.moto.fever.iracing", log);
        Assert.Contains("id=com.example.game.one", log);
        Assert.Contains("id=com.example.game.two", log);
        // A new player is on level 1, so 1 is the value submitted to both the leaderboard and the
        // achievements.
        Assert.Contains("Leaderboard 1: submit 1", log);
        Assert.Contains("Achievements: submit level 1", log);

        // The more-games panel shows without the exit dialog. Close dismisses it, Exit opens the
        // dialog, No hides it, and Yes only sets the quit request on the host.
        Assert.DoesNotContain("txtExit", Run("click btnMore"));
        Assert.Contains("txtMoreGames", Host.Screen());
        Assert.Contains("txtExit: EXIT THE GAME?", Run("click btnClose", "click btnExit"));
        Assert.DoesNotContain("txtExit", Run("click btnNo"));
        Run("click btnExit", "click btnYes");
        Assert.True(EngineHost.QuitRequested);

        Assert.Contains("txtSound: SOUND ON", Run("click btnSet"));
        // The free gift adds 2000 coins, so 3000 becomes 5000. The cars screen and the map screen
        // each show that total in their own coin label.
        Run("click btnClose", "click btnGetFree");
        Assert.Equal(5000, Player.Coins);
        Assert.Contains("txtCoins: 5000", Run("click btnPlay"));
        Assert.Contains("txtPlayerCoin: 5000", Run("click btnNext"));
    }

    [Fact]
    public void SettingsAreKept()
    {
        Host.Setup();
        // The music source is taken before any click, so the same AudioSource is checked as the
        // sound toggles: muting stops it and unmuting plays it again.
        AudioSource music = SoundManager.Instance.musicAudioCSource;
        Run("click btnPlay", "click btnSet");
        Assert.True(music.isPlaying);
        Assert.Contains("txtSound: SOUND OFF", Run("click btnSound"));
        Assert.True(SetManager.Instance.SoundMute);
        Assert.False(music.isPlaying);
        Run("click btnSound");
        Assert.True(music.isPlaying);
        Assert.Contains("txtMirrors: MIRRORS OFF", Run("click btnMirrors"));
        Assert.False(SetManager.Instance.UseMirrors);

        // The dropdown picks are checked after the panel closes. Reopening the settings shows them
        // again: camera index 2 is shown as "CAMERA 3", and control 0 is shown as TILT.
        Run("select dropCamera 2", "select dropControl 0", "click btnClose");
        Assert.Equal(2, SetManager.Instance.CameraType);
        Assert.Equal(0, SetManager.Instance.ControlType);
        string screen = Run("click btnSet");
        Assert.Contains("txtCamera: CAMERA 3", screen);
        Assert.Contains("txtControl: TILT", screen);
        Assert.Contains("txtMirrors: MIRRORS OFF", screen);
    }

    [Fact]
    public void CarsScreen()
    {
        Host.Setup();
        string screen = Run("click btnPlay");
        Assert.Equal(GameState.CARSSELECT, GameMgr.Instance.GameState);
        // These are the defaults a new player sees for the owned first car at level 1.
        foreach (string line in new[] { "txtCarName: Vesper", "txtCoins: 3000", "txtTickets: 2", "txtNos: 3", "txtLevel: 1", "txtSpeed: 1/6", "txtSpeedCost: 500" })
        {
            Assert.Contains(line, screen);
        }
        // The first car is owned, so no Buy button is shown. Stepping to the locked next car shows
        // its 8000 price and the Buy button.
        Assert.False(Shown("btnBuy"));
        CarsView view = CarsViewPresenter.Instance.ViewComponent;

        Assert.Contains("txtCarPrice: 8000", Run("click btnNextCar"));
        Assert.True(Shown("btnBuy"));
        Assert.Contains("txtCarName: Phantom X", Run("click btnPreCar", "click btnPreCar"));
        Run("click btnNextCar");

        // Colour: preview, reset, apply for 1000.
        Assert.Contains("txtSelectColor: RED", Run("click btnShowColor", "click btnPaint1"));
        // The material belongs to the car object on display. A preview writes the paint to
        // _DiffuseColor, and reset puts white back. Applying stores blue on the current car and
        // costs 1000 (3000 to 2000), and it also closes the paint panel.
        Material body = view.CurrCarObj.GetComponent<PlayShare>().bodyMaterial;
        Assert.Equal(Color.red, body.GetColor("_DiffuseColor"));
        Run("click btnColorRest");
        Assert.Equal(Color.white, body.GetColor("_DiffuseColor"));
        Run("click btnPaint2", "click btnApplyColor");
        Assert.Equal(Color.blue, CarManager.Instance.currentCar.Color);
        Assert.Equal(2000, Player.Coins);
        Assert.False(Shown("btnPaint0"));

        // Upgrade, then a bonus round for a ticket.
        screen = Run("click btnUpBrake");
        // The brake goes from level 1 to 2 and costs 300 (2000 to 1700), and the next step is then
        // priced at 600.
        Assert.Equal(2, CarManager.Instance.currentCar.BrakeLevel);
        Assert.Contains("txtBrake: 2/6", screen);
        Assert.Contains("txtBrakeCost: 600", screen);
        Assert.Equal(1700, Player.Coins);
        // A bonus round costs one ticket (2 to 1), and IsOK stays false while it runs. A second
        // click during the round takes no ticket. After 2 seconds the round has paid out at least
        // one prize, and the coin label already shows the new total.
        Run("click btnBonus");
        Assert.Equal(1, Player.Tickets);
        Assert.False(CarsViewPresenter.Instance.ViewComponent.bonus.IsOK);
        Run("click btnBonus");
        Assert.Equal(1, Player.Tickets);
        screen = Run("wait 2");
        Assert.True(Player.Coins > 1700 || Player.Nos > 3 || Player.Tickets > 1);
        Assert.Contains("txtCoins: " + Player.Coins, screen);

        // Free rewards, on the cars screen and in the shop.
        int coins = Player.Coins, tickets = Player.Tickets, nos = Player.Nos;
        // Taken together, these free buttons and the three nos packs add 4000 coins, 2 tickets and
        // 3 nos. Resume returns to the cars screen, which shows the new nos count.
        Run("click btnFreeCoins", "click btnFreeTickets", "click btnOpenShop", "click btnNos0", "click btnNos1");
        screen = Run("click btnNos2", "click btnResume");
        Assert.Equal(coins + 4000, Player.Coins);
        Assert.Equal(tickets + 2, Player.Tickets);
        Assert.Equal(nos + 3, Player.Nos);
        Assert.Contains("txtNos: " + (nos + 3), screen);

        Assert.Contains("txtTitle", Run("click btnBack"));
        // Next from the cars screen opens the map screen with the txtPopularize panel, and
        // btnLink2 on that panel opens a store page.
        Assert.Contains("txtPopularize", Run("click btnPlay", "click btnNext"));
        Run("click btnLink2");
        Assert.Contains("OpenURL https://play.google.com/store/apps/details?id=com.example.game.three", EngineHost.Log);
    }

    [Fact]
    public void MapScreen()
    {
        Host.Setup();
        // The Close click dismisses the panel that the map screen opens with, and then a mode can
        // be picked.
        string screen = Run("click btnPlay", "click btnNext", "click btnClose", "click btnENDLESS");
        Assert.Equal(Map.GameMode.ENDLESS, MapManager.Instance.currentMap.gameMode);
        Assert.Contains("txtGameMode: ENDLESS", screen);
        Assert.Contains("txtTwoWayLocked: 3", screen);
        Assert.True(Shown("btnTwoWayLocked"));
        Assert.False(Shown("btnOneWayLocked"));

        // Scene 1 with day weather is still locked, so its lock marker shows and Play is disabled
        // until scene 0 is picked.
        screen = Run("click btnOneWay", "click btnNext", "click btnSecne1");
        Assert.Equal(1, MapManager.Instance.currentMap.sceneId);
        Assert.Contains("txtWeatherDayLocked: 2", screen);
        Assert.True(Shown("btnWeatherDayLocked"));
        Assert.False(EngineHost.Find<Button>("btnPlay").interactable);
        Run("click btnSecne0", "click btnWeatherDay");

        // Back to the mode step, then the career list, where a locked mission disables Play.
        Run("click btnBack", "click btnCAREER", "click btnNext");
        Assert.True(Shown("txtMapName"));
        Run("click btnMap 1");
        Assert.Same(MapManager.Instance.mapList[1], MapManager.Instance.currentMap);
        Assert.False(EngineHost.Find<Button>("btnPlay").interactable);
        Run("click btnMap 0");
        Assert.True(EngineHost.Find<Button>("btnPlay").interactable);

        // The map is taken before Play. The scene that loads is named "Play", then the scene id,
        // then the weather, and "wait 0.1" lets the load finish.
        Map map = MapManager.Instance.currentMap;
        Run("click btnPlay", "wait 0.1");
        Assert.Equal("Play" + map.sceneId + map.weather, SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void BonusRoundEndingOnTheMapScreenShowsThePrizeThere()
    {
        Host.Setup();
        // The bonus starts on the cars screen and ends after the map screen has opened. That
        // screen's player labels must show the values after the prize.
        Run("click btnPlay", "click btnBonus");
        string screen = Run("click btnNext", "wait 2");
        Assert.Contains("txtPlayerCoin: " + Player.Coins, screen);
        Assert.Contains("txtPlayerTickets: " + Player.Tickets, screen);
        Assert.Contains("txtPlayerNos: " + Player.Nos, screen);
    }

    [Fact]
    public void TipHidesAfterHalfASecond()
    {
        Host.Setup();
        Assert.Contains("txtTip: Got 2000 Coins.", Run("click btnGetFree"));
        Assert.DoesNotContain("txtTip", Run("wait 0.5"));
    }

    [Fact]
    public void BuyingWithoutEnoughCoinsFails()
    {
        // 3000 coins cannot pay for the 8000 car, so the car stays locked and nothing is charged.
        // With exactly 8000 the purchase leaves 0 coins and hides Buy.
        Host.Setup();
        Assert.Contains("txtTip: NOT Enough Coins", Run("click btnPlay", "click btnNextCar", "click btnBuy"));
        Assert.True(CarManager.Instance.currentCar.Locked);
        Assert.Equal(3000, Player.Coins);

        Player.Coins = 8000;
        Assert.Contains("txtTip: Unlock Success", Run("click btnBuy"));
        Assert.False(CarManager.Instance.currentCar.Locked);
        Assert.Equal(0, Player.Coins);
        Assert.False(Shown("btnBuy"));
    }

    [Fact]
    public void LockedCarCannotBePaintedOrUpgraded()
    {
        Host.Setup();
        // On a locked car, both the paint button and the upgrade button only show the Locked tip:
        // no panel opens and the speed stays at level 1.
        Assert.Contains("txtTip: Locked", Run("click btnPlay", "click btnNextCar", "click btnShowColor"));
        Assert.False(Shown("btnPaint0"));
        Assert.Contains("txtTip: Locked", Run("click btnUpSpeed"));
        Assert.Equal(1, CarManager.Instance.currentCar.SpeedLevel);
    }

    [Fact]
    public void HighestLevelStopsUpgrades()
    {
        Host.Setup();
        Run("click btnPlay");
        // Setting the level to 5 directly makes one upgrade reach the top. It charges acc[5], the
        // price read at the level being left, and the cost label shows MAX. A further click is
        // refused and charges nothing.
        CarManager.Instance.currentCar.AccLevel = 5;
        Player.Coins = 5000;
        string screen = Run("click btnUpAcc");
        Assert.Contains("txtAcc: 6/6", screen);
        Assert.Contains("txtAccCost: MAX", screen);
        Assert.Equal(5000 - GameData.acc[5], Player.Coins);
        Assert.Contains("txtTip: Highest Level", Run("click btnUpAcc"));
        Assert.Equal(6, CarManager.Instance.currentCar.AccLevel);
        Assert.Equal(5000 - GameData.acc[5], Player.Coins);
    }

    [Fact]
    public void WaysAndWeathersOpenByLevelOrByCoins()
    {
        Host.Setup();
        // For a new player the one-way time trial is locked. The unlock fails at 3000 coins and
        // takes all 5000 when that is the balance.
        Run("click btnPlay", "click btnNext", "click btnClose", "click btnTIMETRIAL");
        Assert.True(Shown("btnOneWayLocked"));
        Assert.Contains("txtTip: NOT Enough Coins", Run("click btnOneWayLocked"));
        Player.Coins = 5000;
        Run("click btnOneWayLocked");
        Assert.False(Player.TimeOneWayLocked);
        Assert.Equal(0, Player.Coins);
        Assert.False(Shown("btnOneWayLocked"));

        // Reaching the level opens a lock without paying.
        Player.CurLevel = GameData.timeTwoWayLockedLevel;
        // Switching to another mode and back redraws the lock markers, which shows that reaching
        // the level clears the two-way lock.
        Run("click btnENDLESS", "click btnTIMETRIAL");
        Assert.False(Shown("btnTwoWayLocked"));
        Assert.False(Player.TimeTwoWayLocked);
    }
}

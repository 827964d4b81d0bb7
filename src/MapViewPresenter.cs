/*
 * Drives the map-selection screen. Start builds one entry per map in MapManager.Instance.mapList
 * and sizes their container, and ShowPanel refreshes the player's counters, level and current map.
 * Button events arrive through Execute, which writes the chosen mode, way, scene and weather
 * straight onto MapManager.Instance.currentMap. Execute then asks ShowSelectByMode or
 * ShowSelectByScene to redraw from that shared state. Those two methods read lock flags and scores
 * from PlayerManager.Instance.player and unlock levels from GameData, and may reset a locked way
 * on the current map. UnLockedMap spends coins through PlayerManager, clears one lock flag and
 * reselects the option it unlocked.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MapViewPresenter : ViewPresenterMono<MapViewPresenter, MapView>
{
    /// <summary>
    /// Runs once when Unity starts the component, so the entries reflect mapList as it is at that
    /// moment; maps added later get no entry from here.
    /// </summary>
    private void Start()
    {
        float width = 0;
        float entryWidth = 256;
        // The width is the map count halved and rounded up, times entryWidth. For example, 4 maps
        // give 2 × 256 = 512, 5 maps give (int)2.5 + 1 = 3, so 768, and an empty list gives 0 with
        // no entries created.
        if (MapManager.Instance.mapList.Count % 2 == 0)
        {
            width = MapManager.Instance.mapList.Count * 0.5f;
        }
        else
        {
            width = (int) (MapManager.Instance.mapList.Count * 0.5f) + 1;
        }

        width *= entryWidth;

        // Only the x size changes; the container keeps the height it already has.
        ViewComponent.mapContatiner.sizeDelta =
            new Vector2(width, ViewComponent.mapContatiner.sizeDelta.y);

        for (int i = 0; i < MapManager.Instance.mapList.Count; i++)
        {
            // Each new entry is parented to the container and also kept in mapSelecteds.
            var newMapSelected = Instantiate(ViewComponent.mapselected, ViewComponent.mapContatiner);
            ViewComponent.mapSelecteds.Add(newMapSelected);

            // SelectedMap is handed over as the selection callback; it takes an index and looks
            // the map up in mapList.
            newMapSelected.Init(MapManager.Instance.mapList[i], ViewComponent.sceneSprite, SelectedMap);
        }
    }

    /// <summary>
    /// Counters and level are rewritten on each show, so values changed while the panel was hidden
    /// appear when it reopens.
    /// </summary>
    public override void ShowPanel()
    {
        base.ShowPanel();
        ViewComponent.txtPlayerCoin.text = PlayerManager.Instance.player.Coins.ToString();
        ViewComponent.txtPlayerTickets.text = PlayerManager.Instance.player.Tickets.ToString();
        ViewComponent.txtPlayerNos.text = PlayerManager.Instance.player.Nos.ToString();
        ViewComponent.ShowPlayerLevel(PlayerManager.Instance.player.CurLevel, PlayerManager.Instance.player.CurrentExp,
            PlayerManager.Instance.player.needExp);
        Debug.Log(MapManager.Instance.currentMap.Id);
        ViewComponent.ShowMap(MapManager.Instance.currentMap);
    }


    /// <summary>
    /// o carries the event's argument. Branches that cast it with (int) need a boxed int; a null or
    /// other type throws before the click sound plays.
    /// </summary>
    protected override void Execute(ViewEvent ve, object o)
    {
        switch (ve)
        {
            case ViewEvent.LoadScene:
                // The callback passed to LoadGame turns on the load overlay.
                GameManager.LoadGame(() => { ViewComponent.load.SetActive(true); });
                break;
            case ViewEvent.Back:
                // An argument of 0 leaves this screen for the car panel. Any other value stays
                // here and redraws the car name and the mode options.
                if ((int) o == 0)
                {
                    HidePanel();
                    CarsViewPresenter.Instance.ShowPanel();
                }
                else
                {
                    ShowSelectByCar();
                    ShowSelectByMode();
                }

                break;
            case ViewEvent.SelectedMode:
                // The int is cast straight to the enum, so it must match a Map.GameMode value;
                // ShowSelectByMode then redraws and may reset a locked way.
                MapManager.Instance.currentMap.gameMode = (Map.GameMode) (int) o;
                ShowSelectByMode();
                break;
            case ViewEvent.SelectedWay:
                // A way chosen here is checked in ShowSelectByMode and set back to No if the
                // player has not unlocked it.
                MapManager.Instance.currentMap.gameWay = (Map.GameWay) (int) o;
                ShowSelectByMode();
                break;
            case ViewEvent.SelectedScene:
                // Scene and weather are stored as plain ints; ShowSelectByScene draws only for
                // scene ids 0 to 3.
                MapManager.Instance.currentMap.sceneId = (int) o;
                ShowSelectByScene();
                break;
            case ViewEvent.SelectedWeather:
                MapManager.Instance.currentMap.weather = (int) o;
                ShowSelectByScene();
                break;
            case ViewEvent.UnLocked:
                UnLockedMap((int) o);
                break;
            case ViewEvent.Next:

                // Next moves on from mode selection. Career goes to the map list with the scene
                // and weather controls hidden. Other modes go to the scene panel with the weather
                // buttons shown and the way buttons hidden.
                if (MapManager.Instance.currentMap.gameMode == Map.GameMode.CAREER)
                {
                    ViewComponent.imgMaps.gameObject.SetActive(true);
                    ViewComponent.imgSelectModePanel.gameObject.SetActive(false);
                    ViewComponent.imgSelectScenePanel.gameObject.SetActive(false);
                    ViewComponent.ButtonDict[MapView.btnWeatherDay].gameObject.SetActive(false);
                    ViewComponent.ButtonDict[MapView.btnWeatherDusk].gameObject.SetActive(false);
                    ViewComponent.ButtonDict[MapView.btnWeatherNight].gameObject.SetActive(false);
                }
                else
                {
                    ViewComponent.imgMaps.gameObject.SetActive(false);
                    ViewComponent.imgSelectModePanel.gameObject.SetActive(false);
                    ViewComponent.imgSelectScenePanel.gameObject.SetActive(true);
                    ViewComponent.ButtonDict[MapView.btnWeatherDay].gameObject.SetActive(true);
                    ViewComponent.ButtonDict[MapView.btnWeatherDusk].gameObject.SetActive(true);
                    ViewComponent.ButtonDict[MapView.btnWeatherNight].gameObject.SetActive(true);
                    ViewComponent.ButtonDict[MapView.btnOneWay].gameObject.SetActive(false);
                    ViewComponent.ButtonDict[MapView.btnTwoWay].gameObject.SetActive(false);

                    // Draws the weather locks for whatever scene and weather currentMap already
                    // holds.
                    ShowSelectByScene();
                }

                // In both branches Next is swapped for Play; Play's interactable state is whatever
                // SelectedMap last set.
                ViewComponent.btnNextt.gameObject.SetActive(false);
                ViewComponent.btnPlayy.gameObject.SetActive(true);
                break;
            case ViewEvent.Rank:
                GameManager.ShowLeaderboardsRequested(PlayerManager.Instance.MapLevel, 1);
                break;
            case ViewEvent.Level:
                GameManager.ShowAchievementsRequested(PlayerManager.Instance.MapLevel);
                break;
            case ViewEvent.FreeCoins:
                // GetFreeCoint serves every free reward, so freeGt on GameMgr is set first to mark
                // this request as coins.
                GameMgr.Instance.freeGt = FreeGetType.FreeCoins;
                GameManager.GetFreeCoint();
                break;
            case ViewEvent.OpenShop:
                ShopViewPresenter.Instance.ShowPanel();
                break;
        }
        // Runs for any event that leaves the switch, handled or not.
        SoundManager.Instance.PlayAudio(MusicName.click);
    }


    /// <summary>
    /// Makes mapList[i] the current map, so later mode, way, scene and weather edits from Execute
    /// go onto that map object. An index outside mapList throws.
    /// </summary>
    void SelectedMap(int i)
    {
        MapManager.Instance.currentMap = MapManager.Instance.mapList[i];

        // Play is disabled for a locked map and re-enabled for an unlocked one, so switching maps
        // does not leave the previous map's state behind.
        if (MapManager.Instance.mapList[i].Locked)
        {
            ViewComponent.btnPlayy.interactable = false;
        }
        else
        {
            ViewComponent.btnPlayy.interactable = true;
        }

        ViewComponent.ShowMap(MapManager.Instance.currentMap);
    }


    public void ShowSelectByCar()
    {
        ViewComponent.ShowSelectByCar(CarManager.Instance.currentCar.name);
    }

    /// <summary>
    /// Redraws the way options for the current mode. For endless, time and free, a One or Two way
    /// the player has not unlocked is reset to Map.GameWay.No on currentMap, so a locked way is not
    /// kept as the selection.
    /// </summary>
    public void ShowSelectByMode()
    {
        // Stays 0 for career, for free, and when no way is selected.
        float highScore = 0;

        switch (MapManager.Instance.currentMap.gameMode)
        {
            case Map.GameMode.CAREER:
                // Career has no way choice: both locks are passed as false, and the levels and the
                // score as 0.
                ViewComponent.ShowSelectByMode(false, false, 0, 0, 0, MapManager.Instance.currentMap);
                break;
            case Map.GameMode.ENDLESS:
                if (MapManager.Instance.currentMap.gameWay == Map.GameWay.One)
                {
                    if (PlayerManager.Instance.player.EndlessOneWayLocked)
                    {
                        MapManager.Instance.currentMap.gameWay = Map.GameWay.No;
                    }


                    highScore = PlayerManager.Instance.player.EndLessOneScore;
                }
                else if (MapManager.Instance.currentMap.gameWay == Map.GameWay.Two)
                {
                    if (PlayerManager.Instance.player.EndlessTwoWayLocked)
                    {
                        MapManager.Instance.currentMap.gameWay = Map.GameWay.No;
                    }

                    highScore = PlayerManager.Instance.player.EndLessTwoScore;
                }

                // The two lock flags and their GameData unlock levels are passed along so the view
                // can show each way's lock state next to the score.
                ViewComponent.ShowSelectByMode(
                    PlayerManager.Instance.player.EndlessOneWayLocked,
                    PlayerManager.Instance.player.EndlessTwoWayLocked, highScore, GameData.endlessOneWayLockedLevel,
                    GameData.endlessTwoWayLockedLevel,
                    MapManager.Instance.currentMap);
                break;
            case Map.GameMode.TIME:
                if (MapManager.Instance.currentMap.gameWay == Map.GameWay.One)
                {
                    if (PlayerManager.Instance.player.TimeOneWayLocked)
                    {
                        MapManager.Instance.currentMap.gameWay = Map.GameWay.No;
                    }

                    highScore = PlayerManager.Instance.player.TimeOneScore;
                }
                else if (MapManager.Instance.currentMap.gameWay == Map.GameWay.Two)
                {
                    if (PlayerManager.Instance.player.TimeTwoWayLocked)
                    {
                        MapManager.Instance.currentMap.gameWay = Map.GameWay.No;
                    }

                    highScore = PlayerManager.Instance.player.TimeTwoScore;
                }

                ViewComponent.ShowSelectByMode(PlayerManager.Instance.player.TimeOneWayLocked,
                    PlayerManager.Instance.player.TimeTwoWayLocked, highScore, GameData.timeOneWayLockedLevel,
                    GameData.timeTwoWayLockedLevel,
                    MapManager.Instance.currentMap);
                break;
            case Map.GameMode.FREE:
                if (MapManager.Instance.currentMap.gameWay == Map.GameWay.One)
                {
                    if (PlayerManager.Instance.player.FreeOneWayLocked)
                    {
                        MapManager.Instance.currentMap.gameWay = Map.GameWay.No;
                    }
                }
                else if (MapManager.Instance.currentMap.gameWay == Map.GameWay.Two)
                {
                    if (PlayerManager.Instance.player.FreeTwoWayLocked)
                    {
                        MapManager.Instance.currentMap.gameWay = Map.GameWay.No;
                    }
                }

                // Free mode has no high score, so 0 is passed.
                ViewComponent.ShowSelectByMode(PlayerManager.Instance.player.FreeOneWayLocked,
                    PlayerManager.Instance.player.FreeTwoWayLocked, 0, GameData.freeOneWayLockedLevel,
                    GameData.freeTwoWayLockedLevel,
                    MapManager.Instance.currentMap);
                break;
        }
    }


    /// <summary>
    /// Redraws the weather options of currentMap.sceneId from that scene's three lock flags and
    /// GameData levels, passing the selected weather through unchanged. A scene id outside 0 to 3
    /// draws nothing.
    /// </summary>
    public void ShowSelectByScene()
    {
        switch (MapManager.Instance.currentMap.sceneId)
        {
            case 0:
                ViewComponent.ShowSelectByScene(0, PlayerManager.Instance.player.Scene0DayLocked,
                    PlayerManager.Instance.player.Scene0DuskLocked, PlayerManager.Instance.player.Scene0NightLocked,
                    GameData.scene0dayLockedLevel, GameData.scene0duskLockedLevel,
                    GameData.scene0nightLockedLevel,
                    MapManager.Instance.currentMap.weather);
                break;
            case 1:
                ViewComponent.ShowSelectByScene(1, PlayerManager.Instance.player.Scene1DayLocked,
                    PlayerManager.Instance.player.Scene1DuskLocked, PlayerManager.Instance.player.Scene1NightLocked,
                    GameData.scene1dayLockedLevel, GameData.scene1duskLockedLevel,
                    GameData.scene1nightLockedLevel,
                    MapManager.Instance.currentMap.weather);
                break;
            case 2:
                ViewComponent.ShowSelectByScene(2, PlayerManager.Instance.player.Scene2DayLocked,
                    PlayerManager.Instance.player.Scene2DuskLocked, PlayerManager.Instance.player.Scene2NightLocked,
                    GameData.scene2dayLockedLevel, GameData.scene2duskLockedLevel,
                    GameData.scene2nightLockedLevel,
                    MapManager.Instance.currentMap.weather);
                break;
            case 3:
                ViewComponent.ShowSelectByScene(3, PlayerManager.Instance.player.Scene3DayLocked,
                    PlayerManager.Instance.player.Scene3DuskLocked, PlayerManager.Instance.player.Scene3NightLocked,
                    GameData.scene3dayLockedLevel, GameData.scene3duskLockedLevel,
                    GameData.scene3nightLockedLevel,
                    MapManager.Instance.currentMap.weather);
                break;
        }
    }


    /// <summary>
    /// Refreshes all three counters; UnLockedMap calls it after spending coins.
    /// </summary>
    public void UpdateCoins()
    {
        ViewComponent.txtPlayerCoin.text = PlayerManager.Instance.player.Coins.ToString();
        ViewComponent.txtPlayerTickets.text = PlayerManager.Instance.player.Tickets.ToString();
        ViewComponent.txtPlayerNos.text = PlayerManager.Instance.player.Nos.ToString();
    }

    public void UpdateTicketsAndNos()
    {
        ViewComponent.txtPlayerTickets.text = PlayerManager.Instance.player.Tickets.ToString();
        ViewComponent.txtPlayerNos.text = PlayerManager.Instance.player.Nos.ToString();
    }

    /// <summary>
    /// Spends 5000 coins to clear one lock flag. lockedid 0 and 1 unlock the One and Two ways of
    /// the current mode, and 2 to 4 unlock day, dusk and night of the current scene. Each case then
    /// selects what it unlocked and redraws. For example, in TIME mode lockedid 1 clears
    /// TimeTwoWayLocked and sets gameWay to Two.
    /// </summary>
    public void UnLockedMap(int lockedid)
    {
        // When GetCoins reports false, only a tip is shown and no flag or selection changes.
        if (!PlayerManager.Instance.GetCoins(5000))
        {
            TipViewPresenter.Instance.UpdateTipMessage("NOT Enough Coins");
            return;
        }
        // The counters are refreshed right after the purchase, before any flag changes.
        UpdateCoins();

        switch (lockedid)
        {
            case 0:
                if (MapManager.Instance.currentMap.gameMode == Map.GameMode.ENDLESS)
                {
                    PlayerManager.Instance.player.EndlessOneWayLocked = false;
                }
                else if (MapManager.Instance.currentMap.gameMode == Map.GameMode.TIME)
                {
                    PlayerManager.Instance.player.TimeOneWayLocked = false;
                }
                else if (MapManager.Instance.currentMap.gameMode == Map.GameMode.FREE)
                {
                    PlayerManager.Instance.player.FreeOneWayLocked = false;
                }

                // The way is set only after its flag is cleared, so ShowSelectByMode does not
                // reset it back to No.
                MapManager.Instance.currentMap.gameWay = Map.GameWay.One;
                ShowSelectByMode();
                break;
            case 1:
                if (MapManager.Instance.currentMap.gameMode == Map.GameMode.ENDLESS)
                {
                    PlayerManager.Instance.player.EndlessTwoWayLocked = false;
                }
                else if (MapManager.Instance.currentMap.gameMode == Map.GameMode.TIME)
                {
                    PlayerManager.Instance.player.TimeTwoWayLocked = false;
                }
                else if (MapManager.Instance.currentMap.gameMode == Map.GameMode.FREE)
                {
                    PlayerManager.Instance.player.FreeTwoWayLocked = false;
                }

                MapManager.Instance.currentMap.gameWay = Map.GameWay.Two;
                ShowSelectByMode();
                break;
            case 2:
                if (MapManager.Instance.currentMap.sceneId == 0)
                {
                    PlayerManager.Instance.player.Scene0DayLocked = false;
                }
                else if (MapManager.Instance.currentMap.sceneId == 1)
                {
                    PlayerManager.Instance.player.Scene1DayLocked = false;
                }
                else if (MapManager.Instance.currentMap.sceneId == 2)
                {
                    PlayerManager.Instance.player.Scene2DayLocked = false;
                }
                else if (MapManager.Instance.currentMap.sceneId == 3)
                {
                    PlayerManager.Instance.player.Scene3DayLocked = false;
                }

                // Weather values 0, 1 and 2 go with the day, dusk and night flags cleared in cases
                // 2, 3 and 4.
                MapManager.Instance.currentMap.weather = 0;
                ShowSelectByScene();
                break;
            case 3:
                if (MapManager.Instance.currentMap.sceneId == 0)
                {
                    PlayerManager.Instance.player.Scene0DuskLocked = false;
                }
                else if (MapManager.Instance.currentMap.sceneId == 1)
                {
                    PlayerManager.Instance.player.Scene1DuskLocked = false;
                }
                else if (MapManager.Instance.currentMap.sceneId == 2)
                {
                    PlayerManager.Instance.player.Scene2DuskLocked = false;
                }
                else if (MapManager.Instance.currentMap.sceneId == 3)
                {
                    PlayerManager.Instance.player.Scene3DuskLocked = false;
                }

                MapManager.Instance.currentMap.weather = 1;
                ShowSelectByScene();
                break;
            case 4:
                if (MapManager.Instance.currentMap.sceneId == 0)
                {
                    PlayerManager.Instance.player.Scene0NightLocked = false;
                }
                else if (MapManager.Instance.currentMap.sceneId == 1)
                {
                    PlayerManager.Instance.player.Scene1NightLocked = false;
                }
                else if (MapManager.Instance.currentMap.sceneId == 2)
                {
                    PlayerManager.Instance.player.Scene2NightLocked = false;
                }
                else if (MapManager.Instance.currentMap.sceneId == 3)
                {
                    PlayerManager.Instance.player.Scene3NightLocked = false;
                }

                MapManager.Instance.currentMap.weather = 2;
                ShowSelectByScene();
                break;
        }

        // Shown for any lockedid that got past the coin check, including one that matched no case.
        TipViewPresenter.Instance.UpdateTipMessage("Unlocked Succeed");
    }
}

/*
 * Drives a selection screen made of a mode panel, a scene panel and a list of map entries, and it
 * works in two directions. Clicks arrive in HandButton, which maps each button's GameObject name
 * to a ViewEvent plus an integer index and passes them on through OnSendMessage. The Show methods
 * work the other way: they take state as arguments and redraw highlights, labels, icons and lock
 * overlays. They find every widget by name in ImgDict, ButtonDict and TextDict. Awake attaches a
 * MapViewPresenter and caches the widgets that several methods share, and the Show methods rely on
 * those cached references.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
public class MapView : ViewMono
{
    public Sprite locked;
    public Sprite ok;
    public string[] SceneName;
    public Sprite[] sceneSprite;

    /// <summary>
    /// Indexed by the weather value, with 0 for day, 1 for dusk and 2 for night, the same numbers
    /// HandButton sends with SelectedWeather. The entries of WeatherName and weatherSprite must
    /// line up.
    /// </summary>
    public string[] WeatherName;
    public Sprite[] weatherSprite;


    /// <summary>
    /// Indexed by the mode index computed in ShowSelectByMode: 0 career, 1 endless, 2 time trial, 3
    /// free ride, the same order as GameModeName.
    /// </summary>
    public Sprite[] gameMode;

    /// <summary>
    /// Element 0 is shown for GameWay.One and element 1 for GameWay.Two, paired with the labels
    /// TypeName0 and TypeName1.
    /// </summary>
    public Sprite[] gametype;

    public string TypeName0;
    public string TypeName1;

    public Sprite currentMap;


    /// <summary>
    /// These constants are compared with the clicked GameObject's name in HandButton, so renaming a
    /// button in the scene means changing its constant as well.
    /// </summary>
    public const string btnBack = "btnBack";
    public const string btnBack1 = "btnBack1";

    public const string btnGetFree = "btnGetFree";
    public const string btnGetFreeCoins = "btnGetFreeCoins";

    public const string btnPlay = "btnPlay";
    public const string btnNext = "btnNext";


    public const string btnCAREER = "btnCAREER";
    public const string btnENDLESS = "btnENDLESS";
    public const string btnTIMETRIAL = "btnTIMETRIAL";
    public const string btnFREERIDE = "btnFREERIDE";

    public const string btnRank = "btnRank";
    public const string btnLevel = "btnLevel";

    public const string btnOneWayLocked = "btnOneWayLocked";
    public const string btnTwoWayLocked = "btnTwoWayLocked";
    public const string btnOneWay = "btnOneWay";
    public const string btnTwoWay = "btnTwoWay";



    public const string btnWeatherDay = "btnWeatherDay";
    public const string btnWeatherDusk = "btnWeatherDusk";
    public const string btnWeatherNight = "btnWeatherNight";

    public const string btnWeatherDayLocked = "btnWeatherDayLocked";
    public const string btnWeatherDuskLocked = "btnWeatherDuskLocked";
    public const string btnWeatherNightLocked = "btnWeatherNightLocked";

    public const string btnSecne0 = "btnSecne0";
    public const string btnSecne1 = "btnSecne1";
    public const string btnSecne2 = "btnSecne2";
    public const string btnSecne3 = "btnSecne3";


    /// <summary>
    /// Keys for widget lookups in ImgDict and TextDict; each must equal the GameObject name of its
    /// widget.
    /// </summary>
    private string imgLevel = "imgLevel";
    private const string imginfo = "imginfo";

    private const string imgWeather = "imgWeather";
    private const string imgType = "imgType";
    private const string imgGameMode = "imgGameMode";
    private const string imgModeSelect = "imgModeSelect";
    private const string imgWaySelect = "imgWaySelect";

    private string imgSelected = "imgSelected";
    private string imgSceneSelect = "imgSceneSelect";
    private string imgWeatherSelect = "imgWeatherSelect";

    private string txtYellowNum = "txtYellowNum";
    private string txtGreenNum = "txtGreenNum";
    private string txtBuleNum = "txtBuleNum";
    private string txtMiss = "txtMiss";

    private string txtWeather = "txtWeather";
    private string txtType = "txtType";

    private string txtTwoWayLocked = "txtTwoWayLocked";
    private string txtOneWayLocked = "txtOneWayLocked";

    private string txtHighestScore = "txtHighestScore";
    private string txtGameMode = "txtGameMode";
    private string txtLevel = "txtLevel";

    private string txtWeatherDayLocked = "txtWeatherDayLocked";
    private string txtWeatherDuskLocked = "txtWeatherDuskLocked";
    private string txtWeatherNightLocked = "txtWeatherNightLocked";

    /// <summary>
    /// Cached in Awake from ImgDict; whether this map list is visible decides one of the Back cases
    /// in HandButton.
    /// </summary>
    [HideInInspector]
    public RectTransform imgMaps;
    /// <summary>
    /// Moved sideways by SetMapContainerPos so the selected entry lines up with the view.
    /// </summary>
    public RectTransform mapContatiner;
    public MapSelected mapselected;

    /// <summary>
    /// ShowMap looks entries up by currentMap.Id, so the list order must follow map ids.
    /// </summary>
    public List<MapSelected> mapSelecteds = new List<MapSelected>();
    /// <summary>
    /// Stays true until the first centering coroutine has run; after that, ShowMap calls only move
    /// the highlight and do not scroll the list.
    /// </summary>
    private bool isFirstSet = true;
    [HideInInspector]
    public Button btnPlayy;
    [HideInInspector]
    public Button btnNextt;

    [HideInInspector]
    public Text txtPlayerCoin;

    [HideInInspector]
    public Text txtPlayerTickets;
    [HideInInspector]
    public Text txtPlayerNos;

    [HideInInspector]
    public Text txtCurrentCarName;

    [HideInInspector]
    public Image imgSelectScenePanel;

    [HideInInspector]
    public Image imgSelectModePanel;

    public GameObject load;
    public GameObject carContatiner;


    /// <summary>
    /// Attaches the presenter and caches the widgets used across methods, looking each one up by
    /// its GameObject name.
    /// </summary>
    protected override void Awake()
    {
        base.Awake();

        this.gameObject.AddComponent<MapViewPresenter>();


        imgMaps = ImgDict["imgMaps"].rectTransform;
        btnPlayy = ButtonDict[btnPlay];
        txtPlayerCoin = TextDict["txtPlayerCoin"];
        btnNextt = ButtonDict[btnNext];
        txtCurrentCarName = TextDict["txtCurrentCarName"];
        imgSelectScenePanel = ImgDict["imgSelectScenePanel"];
        imgSelectModePanel = ImgDict["imgSelectModePanel"];

        txtPlayerTickets = TextDict["txtPlayerTickets"];
        txtPlayerNos = TextDict["txtPlayerNos"];
    }


    /// <summary>
    /// Returns true without playing the click sound when the base class has already handled the
    /// click. Otherwise it dispatches on the name and plays the click sound, even for names that no
    /// case matches.
    /// </summary>
    override protected bool HandButton(GameObject btn)
    {
        if (base.HandButton(btn))
        {
            return true;
        }
        switch (btn.name)
        {
            case btnPlay:
                // Play sends LoadScene with no argument; the current selection is not passed along
                // from here.
                OnSendMessage(ViewEvent.LoadScene, null);
                break;
            // Back carries 0 when the mode panel is open, and 1 when the scene panel or map list
            // is showing. If none of these is active, nothing is sent, but the click sound still
            // plays.
            case btnBack:
                if (imgSelectModePanel.IsActive())
                {
                    OnSendMessage(ViewEvent.Back, 0);
                }
                else if (imgSelectScenePanel.IsActive() || imgMaps.gameObject.activeSelf)
                {
                    OnSendMessage(ViewEvent.Back, 1);
                }
                break;
            case btnGetFree:
                OnSendMessage(ViewEvent.FreeCoins, null);
                break;
            // SelectedMode indices 0 to 3 follow the order of GameModeName and the gameMode
            // sprites.
            case btnCAREER:
                OnSendMessage(ViewEvent.SelectedMode, 0);
                break;
            case btnENDLESS:
                OnSendMessage(ViewEvent.SelectedMode, 1);
                break;
            case btnTIMETRIAL:
                OnSendMessage(ViewEvent.SelectedMode, 2);
                break;
            case btnFREERIDE:
                OnSendMessage(ViewEvent.SelectedMode, 3);
                break;
            case btnOneWay:
                OnSendMessage(ViewEvent.SelectedWay, 0);
                break;
            case btnTwoWay:
                OnSendMessage(ViewEvent.SelectedWay, 1);
                break;
            case btnSecne0:
                OnSendMessage(ViewEvent.SelectedScene, 0);
                break;
            case btnSecne1:
                OnSendMessage(ViewEvent.SelectedScene, 1);
                break;
            case btnSecne2:
                OnSendMessage(ViewEvent.SelectedScene, 2);
                break;
            case btnSecne3:
                OnSendMessage(ViewEvent.SelectedScene, 3);
                break;
            case btnWeatherDay:
                OnSendMessage(ViewEvent.SelectedWeather, 0);
                break;
            case btnWeatherDusk:
                OnSendMessage(ViewEvent.SelectedWeather, 1);
                break;
            case btnWeatherNight:
                OnSendMessage(ViewEvent.SelectedWeather, 2);
                break;
            // UnLocked uses one shared index range: 0 and 1 are the one-way and two-way locks, and
            // 2 to 4 are the day, dusk and night weather locks.
            case btnOneWayLocked:
                OnSendMessage(ViewEvent.UnLocked, 0);
                break;
            case btnTwoWayLocked:
                OnSendMessage(ViewEvent.UnLocked, 1);
                break;
            case btnWeatherDayLocked:
                OnSendMessage(ViewEvent.UnLocked, 2);
                break;
            case btnWeatherDuskLocked:
                OnSendMessage(ViewEvent.UnLocked, 3);
                break;
            case btnWeatherNightLocked:
                OnSendMessage(ViewEvent.UnLocked, 4);
                break;
            case btnNext:
                OnSendMessage(ViewEvent.Next, null);
                break;
            case btnRank:
                OnSendMessage(ViewEvent.Rank, null);
                break;
            case btnLevel:
                OnSendMessage(ViewEvent.Level, null);
                break;
            // All three shop buttons send the same event with no argument.
            case "btnOpenShop0":
                OnSendMessage(ViewEvent.OpenShop, null);
                break;
            case "btnOpenShop1":
                OnSendMessage(ViewEvent.OpenShop, null);
                break;
            case "btnOpenShop2":
                OnSendMessage(ViewEvent.OpenShop, null);
                break;
        }
        SoundManager.Instance.PlayAudio(MusicName.click);
        return true;
    }


    /// <summary>
    /// The level bar fills by the ratio of current to required experience; for example, 30 of 120
    /// gives 0.25. Float division does not throw when currentNeedExp is zero.
    /// </summary>
    public void ShowPlayerLevel(int level, float currentExp, float currentNeedExp)
    {
        TextDict[txtLevel].text = level.ToString();
        ImgDict[imgLevel].fillAmount = currentExp / currentNeedExp;
    }

    /// <summary>
    /// currentMap.weather indexes both WeatherName and weatherSprite, so the two arrays need the
    /// same order and length. currentMap.Id must be a valid index into mapSelecteds.
    /// </summary>
    public void ShowMap(Map currentMap)
    {
        // Unlike ShowSelectByScene, ShowMap switches the weather and type icons on whatever the
        // lock state is.
        TextDict[txtWeather].text = WeatherName[currentMap.weather];
        ImgDict[imgWeather].sprite = weatherSprite[currentMap.weather];
        ImgDict[imgWeather].gameObject.SetActive(true);
        // A way other than One or Two leaves the previous type label and sprite in place, but the
        // type icon is still switched on below.
        switch (currentMap.gameWay)
        {
            case Map.GameWay.One:
                TextDict[txtType].text = TypeName0;
                ImgDict[imgType].sprite = gametype[0];
                break;
            case Map.GameWay.Two:
                TextDict[txtType].text = TypeName1;
                ImgDict[imgType].sprite = gametype[1];
                break;
        }
        ImgDict[imgType].gameObject.SetActive(true);
        // Reparenting the highlight under the chosen entry and zeroing its local position puts it
        // on that entry's origin, so it moves with the entry when the container scrolls.
        ImgDict[imgSelected].gameObject.transform.parent = mapSelecteds[currentMap.Id].transform;
        ImgDict[imgSelected].gameObject.transform.localPosition = Vector3.zero;

        // Only the first call scrolls the list; the coroutine clears the flag once it has run.
        if (isFirstSet)
        {
            StartCoroutine(SetMapContainerPos());
        }

    }
    /// <summary>
    /// Yielding a float makes the coroutine wait a single frame, not one second, before it measures
    /// positions. The offset is the x gap between the view and the highlighted entry. With the view
    /// at 0 and the entry at 350, dis is -350, so the container moves 350 to the left and the entry
    /// lands at the view's x.
    /// </summary>
    IEnumerator SetMapContainerPos()
    {
        yield return 1f;
        float dis = ViewObject.transform.position.x - ImgDict[imgSelected].gameObject.transform.parent.transform.position.x;
        mapContatiner.transform.position += new Vector3(dis, 0, 0);
        isFirstSet = false;
    }

    /// <summary>
    /// Switches to the mode step. It hides the car area, map list, weather buttons and type icon,
    /// shows the mode panel, and makes Next replace Play as the forward button.
    /// </summary>
    public void ShowSelectByCar(string carName)
    {
        carContatiner.SetActive(false);
        txtCurrentCarName.text = carName;
        btnPlayy.gameObject.SetActive(false);
        btnNextt.gameObject.SetActive(true);

        imgSelectModePanel.gameObject.SetActive(true);
        imgSelectScenePanel.gameObject.SetActive(false);
        ButtonDict[btnWeatherDay].gameObject.SetActive(false);
        ButtonDict[btnWeatherDusk].gameObject.SetActive(false);
        ButtonDict[btnWeatherNight].gameObject.SetActive(false);
        ButtonDict[btnOneWay].gameObject.SetActive(true);
        ButtonDict[btnTwoWay].gameObject.SetActive(true);
        imgMaps.gameObject.SetActive(false);
        ImgDict[imgType].gameObject.SetActive(false);


    }

    /// <summary>
    /// Redraws the mode panel for the current map and unlock state. The mode switch may override
    /// the Next state set first, and the way switch may override it again.
    /// </summary>
    public void ShowSelectByMode(bool oneWayLocked, bool twoWayLocked,
        float score, int OneWaylevel, int TwoWayLevel, Map current)
    {
        // Next is enabled when at least one way is unlocked; with both ways locked it starts out
        // disabled.
        btnNextt.interactable = !oneWayLocked || !twoWayLocked;
        ImgDict[imgWaySelect].gameObject.SetActive(false);
        ImgDict[imgWeather].gameObject.SetActive(false);
        TextDict[txtHighestScore].gameObject.SetActive(false);

        int index = 0;
        switch (current.gameMode)
        {
            // Career needs no way choice, so it forces Next on and hides the way highlight, the
            // type icon and the weather icon.
            case Map.GameMode.CAREER:
                ImgDict[imgModeSelect].transform.position = ButtonDict[btnCAREER].transform.position;
                ImgDict[imgWaySelect].gameObject.SetActive(false);
                ImgDict[imgType].gameObject.SetActive(false);
                ImgDict[imgWeather].gameObject.SetActive(false);
                index = 0;
                btnNextt.interactable = true;
                break;
            case Map.GameMode.ENDLESS:
                ImgDict[imgModeSelect].transform.position = ButtonDict[btnENDLESS].transform.position;
                index = 1;
                // The best score is truncated to an integer for display, so 1234.7 shows as 1234.
                TextDict[txtHighestScore].gameObject.SetActive(true);
                TextDict[txtHighestScore].text = ((int)score).ToString();
                break;
            case Map.GameMode.TIME:
                ImgDict[imgModeSelect].transform.position = ButtonDict[btnTIMETRIAL].transform.position;
                index = 2;
                TextDict[txtHighestScore].gameObject.SetActive(true);
                TextDict[txtHighestScore].text = ((int)score).ToString();
                break;
            case Map.GameMode.FREE:
                ImgDict[imgModeSelect].transform.position = ButtonDict[btnFREERIDE].transform.position;
                index = 3;
                break;
        }
        // For a locked way, the way highlight stays hidden from the reset at the top and the type
        // label is not changed. In career the highlight is moved into place but never made
        // visible.
        switch (current.gameWay)
        {
            case Map.GameWay.One:
                if (!oneWayLocked)
                {
                    if (current.gameMode != Map.GameMode.CAREER)
                    {
                        ImgDict[imgWaySelect].gameObject.SetActive(true);
                    }

                    ImgDict[imgWaySelect].transform.position = ButtonDict[btnOneWay].transform.position;
                    TextDict[txtType].text = TypeName0;
                    ImgDict[imgType].sprite = gametype[0];
                    ImgDict[imgType].gameObject.SetActive(true);
                }
                break;
            case Map.GameWay.Two:


                if (!twoWayLocked)
                {
                    if (current.gameMode != Map.GameMode.CAREER)
                    {
                        ImgDict[imgWaySelect].gameObject.SetActive(true);
                    }
                    ImgDict[imgWaySelect].transform.position = ButtonDict[btnTwoWay].transform.position;
                    TextDict[txtType].text = TypeName1;
                    ImgDict[imgType].sprite = gametype[1];
                    ImgDict[imgType].gameObject.SetActive(true);
                }
                break;
            // With no way chosen, Next is disabled outside career, and the best score and type
            // icon are hidden.
            case Map.GameWay.No:
                if (current.gameMode != Map.GameMode.CAREER)
                {
                    btnNextt.interactable = false;
                }
                TextDict[txtHighestScore].gameObject.SetActive(false);
                ImgDict[imgType].gameObject.SetActive(false);
                break;
        }
        // A gameMode outside the four cases keeps index 0 and gets the career label and sprite.
        TextDict[txtGameMode].text = GameModeName[index];
        ImgDict[imgGameMode].sprite = gameMode[index];
        // Way buttons appear only for non-career modes, while the lock overlays follow the lock
        // flags whatever the mode.
        ButtonDict[btnOneWay].gameObject.SetActive(index > 0);
        ButtonDict[btnTwoWay].gameObject.SetActive(index > 0);
        ButtonDict[btnOneWayLocked].gameObject.SetActive(oneWayLocked);
        ButtonDict[btnTwoWayLocked].gameObject.SetActive(twoWayLocked);

        // The numbers on the lock overlays are written on every call, even when the overlays are
        // hidden.
        TextDict[txtOneWayLocked].text = OneWaylevel.ToString();
        TextDict[txtTwoWayLocked].text = TwoWayLevel.ToString();
    }

    /// <summary>
    /// Labels in mode-index order, read by ShowSelectByMode together with the gameMode sprites.
    /// </summary>
    private string[] GameModeName =
         new string[]{
                "CAREER"
                ,"ENDLESS"
                ,"TIME TRIAL"
                ,"FREE RIDE"
        };

    /// <summary>
    /// Redraws the scene panel. Because weather picks entries of WeatherName and weatherSprite, it
    /// must be a valid index into both. A sceneid outside 0 to 3 leaves the scene highlight where
    /// it was.
    /// </summary>
    public void ShowSelectByScene(int sceneid,
        bool dayLocked, bool duskLocked, bool nightLocked,
        int dayLockedLevel, int duskLockedLevel, int nightLockedLevel, int weather
        )
    {
        TextDict[txtHighestScore].gameObject.SetActive(false);
        // Play is enabled when any weather is unlocked; for example, having only night unlocked
        // still enables it.
        btnPlayy.interactable = !dayLocked || !duskLocked || !nightLocked;
        ImgDict[imgWeatherSelect].gameObject.SetActive(false);
        ImgDict[imgWeather].gameObject.SetActive(false);
        // The weather highlight and icon appear only when the chosen weather is unlocked;
        // otherwise they stay hidden from the reset above.
        switch (weather)
        {
            case 0:
                if (!dayLocked)
                {
                    ImgDict[imgWeatherSelect].gameObject.SetActive(true);
                    ImgDict[imgWeatherSelect].transform.position = ButtonDict[btnWeatherDay].transform.position;
                    ImgDict[imgWeather].gameObject.SetActive(true);
                }
                break;
            case 1:
                if (!duskLocked)
                {
                    ImgDict[imgWeatherSelect].gameObject.SetActive(true);
                    ImgDict[imgWeatherSelect].transform.position = ButtonDict[btnWeatherDusk].transform.position;
                    ImgDict[imgWeather].gameObject.SetActive(true);
                }
                break;
            case 2:
                if (!nightLocked)
                {
                    ImgDict[imgWeatherSelect].gameObject.SetActive(true);
                    ImgDict[imgWeatherSelect].transform.position = ButtonDict[btnWeatherNight].transform.position;
                    ImgDict[imgWeather].gameObject.SetActive(true);
                }
                break;
        }

        switch (sceneid)
        {
            case 0:
                ImgDict[imgSceneSelect].transform.position = ButtonDict[btnSecne0].transform.position;
                break;
            case 1:
                ImgDict[imgSceneSelect].transform.position = ButtonDict[btnSecne1].transform.position;
                break;
            case 2:
                ImgDict[imgSceneSelect].transform.position = ButtonDict[btnSecne2].transform.position;
                break;
            case 3:
                ImgDict[imgSceneSelect].transform.position = ButtonDict[btnSecne3].transform.position;
                break;
        }

        // The unlock levels and the weather label and sprite are written even when the chosen
        // weather is locked; only the icon's visibility depends on the lock.
        TextDict[txtWeatherDayLocked].text = dayLockedLevel.ToString();
        TextDict[txtWeatherDuskLocked].text = duskLockedLevel.ToString();
        TextDict[txtWeatherNightLocked].text = nightLockedLevel.ToString();
        TextDict[txtWeather].text = WeatherName[weather];
        ImgDict[imgWeather].sprite = weatherSprite[weather];
        ButtonDict[btnWeatherDayLocked].gameObject.SetActive(dayLocked);
        ButtonDict[btnWeatherDuskLocked].gameObject.SetActive(duskLocked);
        ButtonDict[btnWeatherNightLocked].gameObject.SetActive(nightLocked);
    }

}

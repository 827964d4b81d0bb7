/*
 * Builds the cars screen's control side. Awake caches the colour-panel label and adds a
 * CarsViewPresenter to the same object. HandButton turns each button press into a ViewEvent, with
 * a payload only for upgrades (a stat code) and paint buttons (a ColorArgs), and passes it to
 * OnSendMessage. The public methods (ShowCar, UpdateInfo, Lock, UpdatePlayerCoin,
 * UpdatePlayerTickets, ShowPlayerLevel, OnBtnShowColor) only change what is shown and do not touch
 * the game data.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Cars screen: the car model, its name, price, lock and upgrade levels, the colour panel, the
/// player's counters and level, and the bonus game.
/// </summary>
public class CarsView : ViewMono
{
    // 车模型容器
    public Transform carContainer;
    // 当前车模型
    [HideInInspector]
    public GameObject CurrCarObj;

    // 调色板: btnPaint0, btnPaint1 ... 对应的颜色和名字
    public Color[] colors;
    public string[] colorNames;

    public Bonus bonus;

    [HideInInspector]
    public Text txtSelectColor;

    protected override void Awake()
    {
        // txtSelectColor is read from TextDict here, so GarageScene must create a text with that
        // name under this view before Awake runs; it places it inside the colour panel.
        base.Awake();
        txtSelectColor = TextDict["txtSelectColor"];
        gameObject.AddComponent<CarsViewPresenter>();
    }

    protected override bool HandButton(GameObject btn)
    {
        // The base class gets the first chance at every press. Only when it returns false does the
        // name switch below run.
        if (base.HandButton(btn)) return true;
        switch (btn.name)
        {
            case "btnBack":
                OnSendMessage(ViewEvent.Back, null);
                break;
            case "btnNext":
                OnSendMessage(ViewEvent.Next, null);
                break;
            case "btnPreCar":
                OnSendMessage(ViewEvent.PreCar, null);
                break;
            case "btnNextCar":
                OnSendMessage(ViewEvent.NextCar, null);
                break;
            case "btnBuy":
                OnSendMessage(ViewEvent.BuyCar, null);
                break;
            case "btnFreeCoins":
                OnSendMessage(ViewEvent.FreeCoins, null);
                break;
            case "btnFreeTickets":
                OnSendMessage(ViewEvent.FreeTickets, null);
                break;
            case "btnShowColor":
                OnSendMessage(ViewEvent.ShowColor, null);
                break;
            case "btnColorRest":
                OnSendMessage(ViewEvent.ColorRest, null);
                break;
            case "btnApplyColor":
                OnSendMessage(ViewEvent.ApplyColor, null);
                break;
            // Upgrade codes: 0 speed, 1 brake, 2 fuel, 3 acc.
            case "btnUpSpeed":
                OnSendMessage(ViewEvent.Upgrade, 0);
                break;
            case "btnUpBrake":
                OnSendMessage(ViewEvent.Upgrade, 1);
                break;
            case "btnUpFuel":
                OnSendMessage(ViewEvent.Upgrade, 2);
                break;
            case "btnUpAcc":
                OnSendMessage(ViewEvent.Upgrade, 3);
                break;
            case "btnBonus":
                OnSendMessage(ViewEvent.Bonus, null);
                break;
            case "btnRate":
                OnSendMessage(ViewEvent.Rate, null);
                break;
            case "btnShare":
                OnSendMessage(ViewEvent.Share, null);
                break;
            case "btnRank":
                OnSendMessage(ViewEvent.Rank, null);
                break;
            case "btnLevel":
                OnSendMessage(ViewEvent.Level, null);
                break;
            case "btnSet":
                OnSendMessage(ViewEvent.Set, null);
                break;
            case "btnGame1":
                OnSendMessage(ViewEvent.Game1, null);
                break;
            case "btnGame2":
                OnSendMessage(ViewEvent.Game2, null);
                break;
            case "btnOpenShop":
                OnSendMessage(ViewEvent.OpenShop, null);
                break;
            default:
                // 调色板按钮: the number after "btnPaint" indexes colors and colorNames.
                if (btn.name.StartsWith("btnPaint"))
                {
                    // The text after the prefix is parsed as the index, so "btnPaint3" gives 3,
                    // which is YELLOW in the arrays GarageScene sets. A suffix that is not a
                    // number makes int.Parse throw, and an index past the end of colors throws as
                    // well.
                    int i = int.Parse(btn.name.Substring("btnPaint".Length));
                    OnSendMessage(ViewEvent.ChangeColor, new ColorArgs { color = colors[i], colorName = colorNames[i] });
                }
                break;
        }
        // Returns true for every button that reaches the switch, including names it does not
        // recognise.
        return true;
    }

    /// <summary>
    /// Replaces the shown model with a clone of the car's prefab.
    /// </summary>
    public void ShowCar(int carId)
    {
        // Unity's Object truth test is false both for null and for an already destroyed model.
        // Destroy only takes effect at the end of the frame, so the old and new models coexist
        // until then.
        if (CurrCarObj)
        {
            Destroy(CurrCarObj);
        }
        // carId indexes the prefab array that GarageScene fills with one car per GameData.carName
        // entry. The clone is parented to carContainer.
        CurrCarObj = Instantiate(GameContext.gameContext.prefabs[carId], carContainer).gameObject;
    }

    public void UpdateInfo(Car car)
    {
        TextDict["txtCarName"].text = car.name;
        TextDict["txtCarPrice"].text = car.price.ToString();
        Lock = car.Locked;
        // The max passed in is the length of the car's stat table, so a level-3 speed stat on car
        // 0 shows "3/6".
        ShowStat("txtSpeed", "txtSpeedCost", car.SpeedLevel, GameData.carSpeed[car.id].Length, GameData.maxspeed);
        ShowStat("txtBrake", "txtBrakeCost", car.BrakeLevel, GameData.carBrake[car.id].Length, GameData.brake);
        ShowStat("txtFuel", "txtFuelCost", car.FuelLevel, GameData.carFuel[car.id].Length, GameData.fuel);
        ShowStat("txtAcc", "txtAccCost", car.AccLevel, GameData.carAcc[car.id].Length, GameData.acc);
    }

    /// <summary>
    /// Shows a stat as "level/max" and the cost of its next level on the upgrade button, "MAX" at
    /// the cap.
    /// </summary>
    private void ShowStat(string txtLevel, string txtCost, int level, int max, int[] cost)
    {
        TextDict[txtLevel].text = level + "/" + max;
        // Levels start at 1 and cost[level] is the price of going from level to level+1. At level
        // 2, speed shows maxspeed[2] = 1000. At level 6 of 6 "MAX" is shown instead, and cost[6]
        // is never read, which would fall past the end of a six-entry table.
        TextDict[txtCost].text = (level == max) ? "MAX" : cost[level].ToString();
    }

    // 锁: 显示锁和购买按钮
    public bool Lock
    {
        // The property is write-only: it toggles the lock image and the buy button together, so a
        // locked car is the only case that offers a purchase.
        set
        {
            ImgDict["imgLock"].gameObject.SetActive(value);
            ButtonDict["btnBuy"].gameObject.SetActive(value);
        }
    }

    public void UpdatePlayerCoin(int coins)
    {
        TextDict["txtCoins"].text = coins.ToString();
    }

    public void UpdatePlayerTickets(int tickets, int nos)
    {
        TextDict["txtTickets"].text = tickets.ToString();
        TextDict["txtNos"].text = nos.ToString();
    }

    public void ShowPlayerLevel(int level, float exp, float needExp)
    {
        TextDict["txtLevel"].text = level.ToString();
        // The bar fills by the share of the level already earned; for example, 30 exp out of 120
        // gives 0.25.
        ImgDict["imgLevel"].fillAmount = exp / needExp;
    }

    // 显示/隐藏颜色面板
    public void OnBtnShowColor()
    {
        GameObject colorPanel = ImgDict["imgColorPanel"].gameObject;
        // Each call flips the panel's own active flag, so alternate presses open and close it.
        colorPanel.SetActive(!colorPanel.activeSelf);
    }
}

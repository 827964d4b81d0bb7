/*
 * Presents the car selection screen: it shows the current car with its colour and stats, the
 * player's coins, tickets and level, and turns view events into purchases, upgrades, colour
 * changes and moves to other panels. Car state lives on CarManager.Instance.currentCar and money
 * on PlayerManager.Instance.player, so each action edits those objects and then asks the view to
 * redraw. ShowCar must run before any colour work, because it fetches the PlayShare whose body
 * material the colour code writes to. The last two methods store the local time field by field and
 * later compare the current time against it.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 界面管理器
/// </summary>
public class CarsViewPresenter : ViewPresenterMono<CarsViewPresenter, CarsView> {

    /// <summary>
    /// Taken from the displayed car object in ShowCar and replaced on each car switch; ShowCarColor
    /// and the ChangeColor event write to its body material.
    /// </summary>
    private PlayShare playShare;
    public int carid = 0;

    public override void ShowPanel() {

        base.ShowPanel();


        GameMgr.Instance.GameState = GameState.CARSSELECT;

        // ShowCurrCar runs first so playShare is set before anything tints the car.
        ShowCurrCar();

        UpdateCoin();

        UpdateTickets();

        ViewComponent.ShowPlayerLevel(PlayerManager.Instance.player.CurLevel, PlayerManager.Instance.player.CurrentExp, PlayerManager.Instance.player.needExp);
       
        // Background music starts only when a SoundManager exists and its music source has no clip
        // loaded, so reopening this panel does not restart a track that is already set.
        if(SoundManager.Instance != null && SoundManager.Instance.musicAudioCSource.clip == null) {
            SoundManager.Instance.PlayBGM(MusicName.BGMName0);
            SoundManager.Instance.BGMVolume = 1;
        }


        GameMgr.Instance.menuBack = true;


    }

    public override void HidePanel() {

        base.HidePanel();

        // Hiding this screen also hides the settings panel, which the Set event can open over it.
        ViewPresenterMono<SetViewPresenter, SetView>.Instance.HidePanel();
    }


    /// <summary>
    /// 处理事件
    /// </summary>
    protected override void Execute(ViewEvent ve, object o) {
        // Each case handles one button, and o carries the event's argument: a ColorArgs for
        // ChangeColor and an int upgrade index for Upgrade.
        switch (ve) {
            case ViewEvent.Back:
                HidePanel();
                ViewPresenterMono<MenuViewPresenter, MenuView>.Instance.ShowPanel();

                break;
            case ViewEvent.Next:
                // Next leaves for the map screen: this panel hides, the map panel shows and gets
                // its car and mode selections set, and then the popularize panel opens.
                HidePanel();
                ViewPresenterMono<MapViewPresenter, MapView>.Instance.ShowPanel();
                ViewPresenterMono<MapViewPresenter,MapView>.Instance.ShowSelectByCar();
                ViewPresenterMono<MapViewPresenter, MapView>.Instance.ShowSelectByMode();
                ViewPresenterMono<PopularizeViewPresenter, PopularizeView>.Instance.ShowPanel();

                break;
            case ViewEvent.PreCar:

                ShowPreCar();
                break;
            case ViewEvent.NextCar:

                ShowNextCar();
                break;
            case ViewEvent.BuyCar:
                BuyCar();
                break;
            case ViewEvent.FreeCoins:
                // Both free rewards call the same GameManager method, so the freeGt value set just
                // before the call is what tells coins from tickets.
                GameMgr.Instance.freeGt = FreeGetType.FreeCoins;
                GameManager.GetFreeCoint();
                break;
            case ViewEvent.FreeTickets:
                GameMgr.Instance.freeGt = FreeGetType.FreeTickets;
                GameManager.GetFreeCoint();

                break;
            case ViewEvent.ColorRest:
                ShowCarColor();
                break;
            case ViewEvent.ShowColor:
                ShowColorPanel();
                break;
            case ViewEvent.ChangeColor:
                // This is a preview only: the colour goes onto the material and into currentColor,
                // while the car's stored Color stays unchanged until ApplyColor pays for it.
                // ColorRest puts the stored colour back.
                ColorArgs carColor = (ColorArgs)o;
                playShare.bodyMaterial.SetColor("_DiffuseColor", carColor.color);
                ViewComponent.txtSelectColor.text = carColor.colorName;
                CarManager.Instance.currentColor = carColor.color;
                break;
            case ViewEvent.ApplyColor:

                ApplyColor();
                break;
            case ViewEvent.Upgrade:
                Upgrade((int)o);
                break;
            case ViewEvent.Bonus:

                BonusStart();
                break;
            case ViewEvent.Rate:
                GameManager.RateGame();

                break;
            case ViewEvent.Share:
                Debug.Log(0);

                GameManager.ShareOther();

                break;
            case ViewEvent.Rank:
                GameManager.ShowLeaderboardsRequested(PlayerManager.Instance.MapLevel, 1);
                break;
            case ViewEvent.Level:
                GameManager.ShowAchievementsRequested(PlayerManager.Instance.MapLevel);
                break;
            case ViewEvent.Set:
                ViewPresenterMono<SetViewPresenter, SetView>.Instance.ShowSetting();
                break;
            case ViewEvent.Game1:
                GameManager.OpenDownload("com.street.racing.car.traffic.speed.obdelin");
                break;
            case ViewEvent.Game2:
                GameManager.OpenDownload("com.city.real.drift.racing.driving.obdelin");
                break;
            case ViewEvent.OpenShop:
                ViewPresenterMono<ShopViewPresenter, ShopView>.Instance.ShowPanel();
                break;
        }
        // Every case ends with break rather than return, so every event, handled or not, plays the
        // click sound.
        SoundManager.Instance.PlayAudio(MusicName.click);
    }



    public void ShowCurrCar() {

        ShowCar(CarManager.Instance.currentCar.id, CarManager.Instance.currentCar);
        // Resetting currentColor here drops any preview left over from another car.
        CarManager.Instance.currentColor = CarManager.Instance.currentCar.Color;
    }

    private void ShowNextCar() {

        // Arguments are evaluated left to right, so currentCar is read after GetNextCar has
        // returned.
        ShowCar(CarManager.Instance.GetNextCar().id, CarManager.Instance.currentCar);
        CarManager.Instance.currentColor = CarManager.Instance.currentCar.Color;
    }

    private void ShowPreCar() {


        ShowCar(CarManager.Instance.GetPreCar().id, CarManager.Instance.currentCar);

        CarManager.Instance.currentColor = CarManager.Instance.currentCar.Color;

    }


    /// <summary>
    /// Order matters: the view swaps the model first, playShare is then read from the new object,
    /// and only after that is the colour applied to that object's material.
    /// </summary>
    private void ShowCar(int id, Car carInfo) {

        ViewComponent.ShowCar(id);

        playShare = ViewComponent.CurrCarObj.GetComponent<PlayShare>();

        ShowCarColor();

        ViewComponent.UpdateInfo(carInfo);
    }

    public void ShowCarColor() {
        playShare.bodyMaterial.SetColor("_DiffuseColor", CarManager.Instance.currentCar.Color);

        CarManager.Instance.currentColor = CarManager.Instance.currentCar.Color;
    }



    public void UpdateCoin() {
        ViewComponent.UpdatePlayerCoin(PlayerManager.Instance.player.Coins);

    }

    public void UpdateTickets() {
        ViewComponent.UpdatePlayerTickets(PlayerManager.Instance.player.Tickets,PlayerManager.Instance.player.Nos);
    }

    private void BuyCar() {

        // The test is strictly less than, so coins equal to the price are enough: with 500 coins
        // and a price of 500 the car unlocks and the balance becomes 0.
        if(PlayerManager.Instance.player.Coins< CarManager.Instance.currentCar.price) {
            ViewPresenterMono<TipViewPresenter, TipView>.Instance.UpdateTipMessage("NOT Enough Coins");
            return;
        }

        CarManager.Instance.currentCar.Locked = false;
        // The car's Locked flag changes first and the view then mirrors it.
        ViewComponent.Lock = CarManager.Instance.currentCar.Locked;

        PlayerManager.Instance.player.Coins -= CarManager.Instance.currentCar.price;

        UpdateCoin();

        ViewPresenterMono<TipViewPresenter, TipView>.Instance.UpdateTipMessage("Unlock Success");
    }




    private void ShowColorPanel() {
        // Colour editing is only offered for unlocked cars; locked cars get a tip instead.
        if (CarManager.Instance.currentCar.Locked) {
            ViewPresenterMono<TipViewPresenter, TipView>.Instance.UpdateTipMessage("Locked");
            return;
        } else {
            ViewComponent.OnBtnShowColor();

        }
    }




    private void Upgrade(int i) {
        //0 speed 1 brake 2 fuel 3 acc
        switch (i) {
            case 0:
                UpSpeed();
                break;
            case 1:
                UpBrake();
                break;
            case 2:
                UpFuel();
                break;
            case 3:
                UpAcc();
                break;
        }

    }


    /// <summary>
    /// Each upgrade runs the same three checks in order: a locked car, a level already equal to the
    /// length of that car's table in GameData, and whether GetCoins can take the price listed for
    /// the current level. For example, at SpeedLevel 2 with a five-entry table the cost is
    /// GameData.maxspeed[2] and success makes the level 3; at level 5 the Highest Level tip shows
    /// and nothing is charged. UpBrake, UpFuel and UpAcc repeat this with their own tables.
    /// </summary>
    private void UpSpeed() {

        if (CarManager.Instance.currentCar.Locked) {
            ViewPresenterMono<TipViewPresenter, TipView>.Instance.UpdateTipMessage("Locked");
            return;
        }

        if (CarManager.Instance.currentCar.SpeedLevel == GameData.carSpeed[CarManager.Instance.currentCar.id].Length) {
            ViewPresenterMono<TipViewPresenter, TipView>.Instance.UpdateTipMessage("Highest Level");
            return;

        }

        // GetCoins acts as both check and charge: the level rises only when it returns true.
        if (PlayerManager.Instance.GetCoins(GameData.maxspeed[CarManager.Instance.currentCar.SpeedLevel])) {
            CarManager.Instance.currentCar.SpeedLevel++;

            // UpdateInfo redraws the stats from the car after the level has been raised.
            ViewComponent.UpdateInfo(CarManager.Instance.currentCar);

            ViewComponent.UpdatePlayerCoin(PlayerManager.Instance.player.Coins);

            ViewPresenterMono<TipViewPresenter, TipView>.Instance.UpdateTipMessage("Upgrade Success");
        } else {
            ViewPresenterMono<TipViewPresenter, TipView>.Instance.UpdateTipMessage("NOT Enough Coins");
        }
    }


    private void UpBrake() {

        if (CarManager.Instance.currentCar.Locked) {
            ViewPresenterMono<TipViewPresenter, TipView>.Instance.UpdateTipMessage("Locked");
            return;
        }

        if (CarManager.Instance.currentCar.BrakeLevel == GameData.carBrake[CarManager.Instance.currentCar.id].Length) {
            ViewPresenterMono<TipViewPresenter, TipView>.Instance.UpdateTipMessage("Highest Level");
            return;

        }

        if (PlayerManager.Instance.GetCoins(GameData.brake[CarManager.Instance.currentCar.BrakeLevel])) {
            CarManager.Instance.currentCar.BrakeLevel++;

            ViewComponent.UpdateInfo(CarManager.Instance.currentCar);

            ViewComponent.UpdatePlayerCoin(PlayerManager.Instance.player.Coins);

            ViewPresenterMono<TipViewPresenter, TipView>.Instance.UpdateTipMessage("Upgrade Success");
        } else {
            ViewPresenterMono<TipViewPresenter, TipView>.Instance.UpdateTipMessage("NOT Enough Coins");
        }
    }



    private void UpFuel() {


        if (CarManager.Instance.currentCar.Locked) {
            ViewPresenterMono<TipViewPresenter, TipView>.Instance.UpdateTipMessage("Locked");
            return;
        }
        if (CarManager.Instance.currentCar.FuelLevel == GameData.carFuel[CarManager.Instance.currentCar.id].Length) {
            ViewPresenterMono<TipViewPresenter, TipView>.Instance.UpdateTipMessage("Highest Level");
            return;

        }

        if (PlayerManager.Instance.GetCoins(GameData.fuel[CarManager.Instance.currentCar.FuelLevel])) {
            CarManager.Instance.currentCar.FuelLevel++;

            ViewComponent.UpdateInfo(CarManager.Instance.currentCar);

            ViewComponent.UpdatePlayerCoin(PlayerManager.Instance.player.Coins);

            ViewPresenterMono<TipViewPresenter, TipView>.Instance.UpdateTipMessage("Upgrade Success");
        } else {
            ViewPresenterMono<TipViewPresenter, TipView>.Instance.UpdateTipMessage("NOT Enough Coins");
        }
    }

    private void UpAcc() {

        if (CarManager.Instance.currentCar.Locked) {
            ViewPresenterMono<TipViewPresenter, TipView>.Instance.UpdateTipMessage("Locked");
            return;
        }

        if (CarManager.Instance.currentCar.AccLevel == GameData.carAcc[CarManager.Instance.currentCar.id].Length) {
            ViewPresenterMono<TipViewPresenter, TipView>.Instance.UpdateTipMessage("Highest Level");
            return;

        }

        if (PlayerManager.Instance.GetCoins(GameData.acc[CarManager.Instance.currentCar.AccLevel])) {
            CarManager.Instance.currentCar.AccLevel++;

            ViewComponent.UpdateInfo(CarManager.Instance.currentCar);

            ViewComponent.UpdatePlayerCoin(PlayerManager.Instance.player.Coins);

            ViewPresenterMono<TipViewPresenter, TipView>.Instance.UpdateTipMessage("Upgrade Success");
        } else {
            ViewPresenterMono<TipViewPresenter, TipView>.Instance.UpdateTipMessage("NOT Enough Coins");
        }

    }

    /// <summary>
    /// Repainting costs a flat 1000 coins. On success the previewed currentColor becomes the car's
    /// stored Color, and the colour panel is called through the same OnBtnShowColor that
    /// ShowColorPanel uses to open it.
    /// </summary>
    public void ApplyColor() {
        if (PlayerManager.Instance.GetCoins(1000)) {
            UpdateCoin();

            CarManager.Instance.currentCar.Color = CarManager.Instance.currentColor;

            ViewPresenterMono<TipViewPresenter, TipView>.Instance.UpdateTipMessage("Success");

            ViewComponent.OnBtnShowColor();
        } else {
            ViewPresenterMono<TipViewPresenter, TipView>.Instance.UpdateTipMessage("NOT Enough Coins");
        }
    }

    public void BonusStart() {
        // IsOK is checked first, so a ticket is taken only when a round can start.
        if(ViewComponent.bonus.IsOK && PlayerManager.Instance.GetTickets(1)) {
            Debug.Log(0);
            ViewComponent.bonus.StartBonusGame();
            // The ticket count is redrawn after GetTickets has taken the ticket.
            UpdateTickets();
        }
    }
    public void BonusBack() {
        if (ViewComponent.bonus.IsOK && PlayerManager.Instance.GetTickets(1)) {
        }
    }


    /// <summary>
    /// Each part of the local time goes into its own player field, the form that CheckTime compares
    /// against.
    /// </summary>
    public void UpdateSignTime() {

        System.DateTime nowtime = System.DateTime.Now;

        PlayerManager.Instance.player.Year = nowtime.Year;
        PlayerManager.Instance.player.Month = nowtime.Month;
        PlayerManager.Instance.player.Day = nowtime.Day;
        PlayerManager.Instance.player.Hour = nowtime.Hour;
        PlayerManager.Instance.player.Minute = nowtime.Minute;
        PlayerManager.Instance.player.Second = nowtime.Second;
    }

    /// <summary>
    /// Compares the fields one at a time, not as one timestamp. A greater year or month returns
    /// true at once. On a later day, hoursToToday + hoursToday counts the hours from the saved hour
    /// to now, and at exactly 24 the minutes and then the seconds decide. For example, saved day 3
    /// at 10:30:15 and now day 4 at 10:30:20 gives true, and now day 4 at 08:30:20 gives false.
    /// </summary>
    public bool CheckTime() {

        System.DateTime nowtime = System.DateTime.Now;

        if (nowtime.Year > PlayerManager.Instance.player.Year) {
            return true;
        } else if (nowtime.Month > PlayerManager.Instance.player.Month) {
            return true;
        } else if (nowtime.Day > PlayerManager.Instance.player.Day) {
            // Subtracting the saved hour makes the sum tested below equal to the hours from the
            // saved hour to the current hour.
            int hoursToToday = 24 * (nowtime.Day - PlayerManager.Instance.player.Day) - PlayerManager.Instance.player.Hour;
            int hoursToday = nowtime.Hour;

            if ((hoursToToday + hoursToday) > 24) {
                return true;
            } else if ( (hoursToToday + hoursToday)== 24) {
                if (nowtime.Minute > PlayerManager.Instance.player.Minute) {
                    return true;
                }else if(nowtime.Minute == PlayerManager.Instance.player.Minute) {
                    if (nowtime.Second > PlayerManager.Instance.player.Second) {
                        return true;
                    }
                }
            }

           
        }

        // Among other cases, reached when the day is the same, or when the day is later but a full
        // 24 hours has not passed by hours, minutes and seconds.
        return false;
    }



}

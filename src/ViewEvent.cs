/// <summary>
/// Names the actions a view can raise, covering menu navigation, free rewards and purchases, car
/// choice and paint, mode, scene and weather selection, pause options and driving inputs; since no
/// values are assigned, each member's number follows its declaration order from zero.
/// </summary>
public enum ViewEvent
{
    MoreGame,
    Back,
    Next,
    LoadScene,
    Exit,
    Rate,
    Share,
    Rank,
    Level,
    Achievement, //成就
    Set,//设置
    FreeCoins,
    FreeTickets,
    FreeNos,
    Game1,
    Game2,
    Game3,
    Game4,
    Game5,
    PreCar,
    NextCar,
    BuyCar,
    ShowColor,
    ChangeColor,
    ColorRest,
    ApplyColor,
    Upgrade,
    UnLocked,
    Bonus,
    Sound,
    Mirrors,
    CameraChange,
    ControlChange,
    Locked,
    SelectedMode,//选择模式
    SelectedWay,//选择方式
    SelectedScene,//选择场景
    SelectedWeather,//选择天气
    SelectedMap,
    Resume,//恢复
    Restart,//重启
    Menu,//菜单
    BuyNos,//购买氮气
    Left,
    Right,
    Brake,
    Throttle,
    Pause,
    Full,//全屏
    Horn,//喇叭
    OpenShop,//打开车店
}

/// <summary>
/// The player's save: balances, level and experience, best scores, the way and scene-weather
/// locks, and the last sign-in time.
/// </summary>
public class Player
{
    // Starting balances: 3000 coins (a few upgrades, not yet a 5000-coin unlock), 2 bonus tickets
    // and 3 nos boosts.
    public int Coins = 3000;

    /// <summary>
    /// Both balances are spent and refilled by other screens.
    /// </summary>
    public int Tickets = 2;

    public int Nos = 3;

    /// <summary>
    /// Levels start at 1, so needExp starts at 100.
    /// </summary>
    public int CurLevel = 1;

    /// <summary>
    /// Progress toward needExp within the current level.
    /// </summary>
    public float CurrentExp;

    /// <summary>
    /// Experience needed to leave the current level: 100 per level, so level 1 needs 100 and
    /// level 4 needs 400.
    /// </summary>
    public int needExp
    {
        get { return CurLevel * 100; }
    }

    /// <summary>
    /// Best scores kept per mode and per road way, one way and two way.
    /// </summary>
    public float EndLessOneScore;

    public float EndLessTwoScore;

    public float TimeOneScore;

    public float TimeTwoScore;

    /// <summary>
    /// The last sign-in time is stored as separate fields rather than one date value.
    /// </summary>
    public int Year;

    public int Month;

    public int Day;

    public int Hour;

    public int Minute;

    public int Second;

    // Each lock reads locked while its flag is set and the level is below the GameData level shown
    // on the lock. Buying a lock clears its flag.
    bool endlessOneWayLocked = true;
    /// <summary>
    /// The flags start set, so a lock opens only by buying it or by reaching its level.
    /// </summary>
    bool endlessTwoWayLocked = true;
    bool timeOneWayLocked = true;
    bool timeTwoWayLocked = true;
    bool freeOneWayLocked = true;
    bool freeTwoWayLocked = true;
    bool scene0DayLocked = true;
    bool scene0DuskLocked = true;
    bool scene0NightLocked = true;
    bool scene1DayLocked = true;
    bool scene1DuskLocked = true;
    bool scene1NightLocked = true;
    bool scene2DayLocked = true;
    bool scene2DuskLocked = true;
    bool scene2NightLocked = true;
    bool scene3DayLocked = true;
    bool scene3DuskLocked = true;
    bool scene3NightLocked = true;

    public bool EndlessOneWayLocked
    {
        // For example, with the flag set, level 3 and a threshold of 5 this reads locked; at level
        // 5 it reads unlocked even though the flag is still set. The setter writes only the flag,
        // so setting it true cannot lock again a player already at the level.
        get { return endlessOneWayLocked && CurLevel < GameData.endlessOneWayLockedLevel; }
        set { endlessOneWayLocked = value; }
    }

    public bool EndlessTwoWayLocked
    {
        get { return endlessTwoWayLocked && CurLevel < GameData.endlessTwoWayLockedLevel; }
        set { endlessTwoWayLocked = value; }
    }

    public bool TimeOneWayLocked
    {
        get { return timeOneWayLocked && CurLevel < GameData.timeOneWayLockedLevel; }
        set { timeOneWayLocked = value; }
    }

    public bool TimeTwoWayLocked
    {
        get { return timeTwoWayLocked && CurLevel < GameData.timeTwoWayLockedLevel; }
        set { timeTwoWayLocked = value; }
    }

    public bool FreeOneWayLocked
    {
        get { return freeOneWayLocked && CurLevel < GameData.freeOneWayLockedLevel; }
        set { freeOneWayLocked = value; }
    }

    public bool FreeTwoWayLocked
    {
        get { return freeTwoWayLocked && CurLevel < GameData.freeTwoWayLockedLevel; }
        set { freeTwoWayLocked = value; }
    }

    public bool Scene0DayLocked
    {
        // Scene locks follow the same rule, one threshold per scene and weather pair, matching
        // Map.sceneId 0 to 3 and weather day, dusk, night.
        get { return scene0DayLocked && CurLevel < GameData.scene0dayLockedLevel; }
        set { scene0DayLocked = value; }
    }

    public bool Scene0DuskLocked
    {
        get { return scene0DuskLocked && CurLevel < GameData.scene0duskLockedLevel; }
        set { scene0DuskLocked = value; }
    }

    public bool Scene0NightLocked
    {
        get { return scene0NightLocked && CurLevel < GameData.scene0nightLockedLevel; }
        set { scene0NightLocked = value; }
    }

    public bool Scene1DayLocked
    {
        get { return scene1DayLocked && CurLevel < GameData.scene1dayLockedLevel; }
        set { scene1DayLocked = value; }
    }

    public bool Scene1DuskLocked
    {
        get { return scene1DuskLocked && CurLevel < GameData.scene1duskLockedLevel; }
        set { scene1DuskLocked = value; }
    }

    public bool Scene1NightLocked
    {
        get { return scene1NightLocked && CurLevel < GameData.scene1nightLockedLevel; }
        set { scene1NightLocked = value; }
    }

    public bool Scene2DayLocked
    {
        get { return scene2DayLocked && CurLevel < GameData.scene2dayLockedLevel; }
        set { scene2DayLocked = value; }
    }

    public bool Scene2DuskLocked
    {
        get { return scene2DuskLocked && CurLevel < GameData.scene2duskLockedLevel; }
        set { scene2DuskLocked = value; }
    }

    public bool Scene2NightLocked
    {
        get { return scene2NightLocked && CurLevel < GameData.scene2nightLockedLevel; }
        set { scene2NightLocked = value; }
    }

    public bool Scene3DayLocked
    {
        get { return scene3DayLocked && CurLevel < GameData.scene3dayLockedLevel; }
        set { scene3DayLocked = value; }
    }

    public bool Scene3DuskLocked
    {
        get { return scene3DuskLocked && CurLevel < GameData.scene3duskLockedLevel; }
        set { scene3DuskLocked = value; }
    }

    public bool Scene3NightLocked
    {
        get { return scene3NightLocked && CurLevel < GameData.scene3nightLockedLevel; }
        set { scene3NightLocked = value; }
    }
}

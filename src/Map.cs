/// <summary>
/// One map slot. Map(i) builds career mission i from the rule below; Map() is the bare map that
/// MapManager keeps as Temp for the other modes.
/// </summary>
public class Map
{
    public enum GameMode
    {
        CAREER = 0,
        ENDLESS = 1,
        TIME = 2,
        FREE = 3,
        // GameMgr runs the mission goals under STORY while the mode picker sets CAREER, so both
        // names share code 0.
        STORY = CAREER,
    }

    public enum GameWay
    {
        One,
        Two,
        No,
    }

    public enum GameType
    {
        Prop,
        Distance,
        Miss,
    }

    public int Id;

    public bool Locked;

    public bool Complete;

    public GameMode gameMode;

    public GameWay gameWay;

    public GameType gameType;

    /// <summary>
    /// Time limit in seconds.
    /// </summary>
    public int passTime;

    public int aiNum;

    public int sceneId;

    /// <summary>
    /// 0 day, 1 dusk, 2 night.
    /// </summary>
    public int weather;

    public int award;

    public int exp;

    public int yellowCard;

    public int greenCard;

    public int blueCard;

    /// <summary>
    /// Target distance in metres.
    /// </summary>
    public float distance;

    public int missNum;

    public Map()
    {
    }

    /// <summary>
    /// Goal types cycle Prop, Distance, Miss; n = i / 3 is the round, and every target grows with
    /// it. The way flips every three missions, the scene every six, and the weather goes day,
    /// dusk, night in blocks of 24. For example, mission 4 is round 1: two-way, Distance 1250 m
    /// in 56 s, scene 0, day.
    /// </summary>
    public Map(int i)
    {
        int n = i / 3;
        Id = i;
        Locked = true;
        gameMode = GameMode.CAREER;
        gameWay = n % 2 == 0 ? GameWay.One : GameWay.Two;
        gameType = (GameType)(i % 3);
        switch (gameType)
        {
            case GameType.Prop:
                yellowCard = 2 + n / 2;
                greenCard = 1 + n / 3;
                blueCard = n / 4;
                passTime = 60 + n * 4;
                break;
            case GameType.Distance:
                // Time for the distance at 30 m/s (108 km/h) plus 15 s to get going.
                distance = 1000 + n * 250;
                passTime = (int)(distance / 30) + 15;
                break;
            case GameType.Miss:
                missNum = 5 + n * 2;
                passTime = 45 + n * 5;
                break;
        }
        aiNum = 10 + i / 4;
        award = 300 + i * 50;
        exp = 40 + i * 5;
        sceneId = (i / 6) % 4;
        weather = i / 24;
    }
}

/// <summary>
/// Results of one run, handed from GameMgr to the result screen.
/// </summary>
public class OverArgs
{
    public float score;

    public int coins;

    public float dis;

    public int miss;

    public float highSpeed;

    public int missCoins;

    public int disCoins;

    public int highSpeedCoins;

    public int awardCoins;

    public int currentMapID;

    public int highLevel;

    public int lastLevel;

    public float lastExp;

    public float lastNeedExp;

    public int currentLevel;

    public float currentExp;

    public float currentNeedExp;
}

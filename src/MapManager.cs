/*
 * Builds the list of 61 maps, unlocks the first, and sets currentMap to the last unlocked map.
 * Temp is a separate Map with its own preset way, time and AI count, and it is not in mapList.
 */
using System.Collections.Generic;

public class MapManager
{
    public static MapManager Instance;

    public List<Map> mapList = new List<Map>();
    public Map Temp;

    public Map currentMap;

    public MapManager()
    {
        Instance = this;
        for (int i = 0; i < 61; i++)
        {
            Map map = new Map(i);
            mapList.Add(map);
        }

        Temp = new Map();
        Temp.gameWay = Map.GameWay.No;
        Temp.passTime = 100;
        Temp.aiNum = 15;

        mapList[0].Locked = false;
        InitIndex();
    }

    /// <summary>
    /// Later unlocked maps overwrite earlier ones, so the highest unlocked index wins; with only
    /// map 0 unlocked, it is mapList[0].
    /// </summary>
    void InitIndex()
    {
        for (int i = 0; i < mapList.Count; i++)
        {
            if (!mapList[i].Locked)
            {
                currentMap = mapList[i];
            }
        }
    }
}

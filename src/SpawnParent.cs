using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// GameMgr keeps this 100 units ahead of the car. SpawnCar fills the road between the player and
/// here with traffic, one car per row in a random lane, rows minGap..maxGap apart; in two-way the
/// left-hand lanes are oncoming. SpawnProp drops a card every propGap units.
/// </summary>
public class SpawnParent : MonoBehaviour
{
    public float[] lanes = new float[] { -6f, -2f, 2f, 6f };

    // No car appears closer than this ahead of the player.
    public float nearest = 30f;
    public float minGap = 20f;
    public float maxGap = 40f;

    public float propGap = 40f;

    float nextCarZ;
    float nextPropZ;

    public void SpawnCar()
    {
        if (PoolW.Instance.caraiActive.Count >= GameMgr.Instance.aiNum)
        {
            return;
        }
        float carZ = GameMgr.Instance.lineCarControl.transform.position.z;
        if (nextCarZ < carZ + nearest)
        {
            nextCarZ = carZ + nearest;
        }
        if (nextCarZ > transform.position.z)
        {
            return;
        }
        float x = lanes[Random.Range(0, lanes.Length)];
        bool oncoming = MapManager.Instance.currentMap.gameWay == Map.GameWay.Two && x < 0;
        PoolW.Instance.ShowAICar(new Vector3(x, transform.position.y, nextCarZ), oncoming);
        nextCarZ += Random.Range(minGap, maxGap);
    }

    /// <summary>
    /// The card's colour is one still missing for the goal (any colour once all are met).
    /// </summary>
    public void SpawnProp()
    {
        if (transform.position.z < nextPropZ)
        {
            return;
        }
        nextPropZ = transform.position.z + propGap;

        List<int> needed = new List<int>();
        if (GameMgr.Instance.yellow < GameMgr.Instance.targetYellow)
        {
            needed.Add(0);
        }
        if (GameMgr.Instance.green < GameMgr.Instance.targetGreen)
        {
            needed.Add(1);
        }
        if (GameMgr.Instance.blue < GameMgr.Instance.targetBlue)
        {
            needed.Add(2);
        }
        int type = needed.Count > 0 ? needed[Random.Range(0, needed.Count)] : Random.Range(0, 3);
        PoolManager.Instance.ShowProp(type, new Vector3(lanes[Random.Range(0, lanes.Length)], transform.position.y, transform.position.z));
    }
}

using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The pool of traffic cars: GameMgr.aiNum cars cloned in turn from the AI prefabs. SpawnParent
/// puts them on the road, and they come back here once passed or crashed into.
/// </summary>
public class PoolW : MonoBehaviour
{
    public static PoolW Instance;

    public List<AICar> caraiActive = new List<AICar>();
    public List<AICar> caraiNoActive = new List<AICar>();

    void Awake()
    {
        Instance = this;
    }

    public void Init(GameObject[] ais)
    {
        for (int i = 0; i < GameMgr.Instance.aiNum; i++)
        {
            GameObject car = Instantiate(ais[i % ais.Length], transform);
            car.SetActive(false);
            caraiNoActive.Add(car.GetComponent<AICar>());
        }
    }

    /// <summary>
    /// Puts a random pooled car on the road at pos, facing the player when oncoming.
    /// </summary>
    public void ShowAICar(Vector3 pos, bool oncoming)
    {
        AICar car = caraiNoActive[Random.Range(0, caraiNoActive.Count)];
        caraiNoActive.Remove(car);
        caraiActive.Add(car);
        car.oncoming = oncoming;
        car.passed = false;
        car.transform.position = pos;
        car.transform.rotation = oncoming ? Quaternion.Euler(0, 180, 0) : Quaternion.identity;
        car.gameObject.SetActive(true);
    }

    public void HideAICar(GameObject obj)
    {
        AICar car = obj.GetComponent<AICar>();
        obj.SetActive(false);
        caraiActive.Remove(car);
        caraiNoActive.Add(car);
    }
}

using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Pools of the yellow, green and blue prop cards (cardPrefabs in that order). A card is free
/// while its object is inactive.
/// </summary>
public class PoolManager : MonoBehaviour
{
    public static PoolManager Instance;

    public GameObject[] cardPrefabs;

    public int poolSize = 5;

    List<PropCard>[] pools;

    void Awake()
    {
        Instance = this;
    }

    public void InitAllPool()
    {
        pools = new List<PropCard>[cardPrefabs.Length];
        for (int t = 0; t < cardPrefabs.Length; t++)
        {
            pools[t] = new List<PropCard>();
            for (int i = 0; i < poolSize; i++)
            {
                GameObject card = Instantiate(cardPrefabs[t], transform);
                card.SetActive(false);
                pools[t].Add(card.GetComponent<PropCard>());
            }
        }
    }

    /// <summary>
    /// Places a free card of that colour at pos. Nothing happens when all of them are out.
    /// </summary>
    public void ShowProp(int type, Vector3 pos)
    {
        foreach (PropCard card in pools[type])
        {
            if (!card.gameObject.activeSelf)
            {
                card.transform.position = pos;
                card.gameObject.SetActive(true);
                return;
            }
        }
    }
}

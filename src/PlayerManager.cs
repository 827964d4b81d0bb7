/*
 * Owns the single Player and registers itself as the static Instance. It adds and spends the three
 * balances: coins, tickets and nos. Each spend method refuses, and leaves the balance unchanged,
 * when the amount is larger than the balance. MapLevel reports progress as the number of unlocked
 * maps in MapManager.
 */
using UnityEngine;

public class PlayerManager
{
    public static PlayerManager Instance;
    public Player player;

    public PlayerManager()
    {
        Instance = this;
        player = new Player();
    }

    public void AddCoins(int num)
    {
        player.Coins += num;
    }

    /// <summary>
    /// Spending the exact balance is allowed and leaves 0; the result tells the caller whether
    /// anything was taken.
    /// </summary>
    public bool GetCoins(int num)
    {
        if (num > player.Coins)
        {
            return false;
        }
        player.Coins -= num;
        return true;
    }

    public void AddTickets(int num)
    {
        player.Tickets += num;
    }

    public bool GetTickets(int num)
    {
        if (num > player.Tickets)
        {
            return false;
        }
        player.Tickets -= num;
        return true;
    }

    public void AddNos(int num)
    {
        player.Nos += num;
    }

    public bool GetNos(int num)
    {
        if (num > player.Nos)
        {
            return false;
        }
        player.Nos -= num;
        return true;
    }

    /// <summary>
    /// Counts unlocked maps in MapManager.mapList; for example, maps 0 to 4 unlocked gives 5. It
    /// needs MapManager.Instance to exist.
    /// </summary>
    public int MapLevel
    {
        get
        {
            int level = 0;
            for (int i = 0; i < MapManager.Instance.mapList.Count; i++)
            {
                if (!MapManager.Instance.mapList[i].Locked)
                {
                    level++;
                }
            }
            return level;
        }
    }
}

using System.Collections;
using UnityEngine;

/// <summary>
/// The cars screen's bonus game, paid with a ticket. A round lasts 1.5 seconds and awards one
/// prize drawn at random from a fixed list of coins, nos and tickets.
/// </summary>
public class Bonus : MonoBehaviour
{
    // 奖品: 0 金币, 1 氮气, 2 门票
    private int[] prizeType = new int[] { 0, 0, 0, 1, 1, 2 };
    private int[] prizeNum = new int[] { 500, 1000, 2000, 1, 3, 1 };

    private bool running;

    /// <summary>
    /// True while no round runs, so a new one may start.
    /// </summary>
    public bool IsOK
    {
        get { return !running; }
    }

    public void StartBonusGame()
    {
        StartCoroutine(BonusGame());
    }

    IEnumerator BonusGame()
    {
        running = true;
        int i = Random.Range(0, prizeNum.Length);
        yield return new WaitForSeconds(1.5f);
        switch (prizeType[i])
        {
            case 0:
                PlayerManager.Instance.AddCoins(prizeNum[i]);
                TipViewPresenter.Instance.UpdateTipMessage("Bonus: " + prizeNum[i] + " Coins");
                break;
            case 1:
                PlayerManager.Instance.AddNos(prizeNum[i]);
                TipViewPresenter.Instance.UpdateTipMessage("Bonus: " + prizeNum[i] + " Nos");
                break;
            case 2:
                PlayerManager.Instance.AddTickets(prizeNum[i]);
                TipViewPresenter.Instance.UpdateTipMessage("Bonus: " + prizeNum[i] + " Ticket");
                break;
        }
        CarsViewPresenter.Instance.UpdateCoin();
        CarsViewPresenter.Instance.UpdateTickets();
        // The player may be on the map screen by now.
        MapViewPresenter.Instance.UpdateCoins();
        running = false;
    }
}

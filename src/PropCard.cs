using UnityEngine;

/// <summary>
/// A yellow (0), green (1) or blue (2) prop card on the road. Driving through it counts it for the
/// Prop mission; one left behind goes back to PoolManager.
/// </summary>
public class PropCard : MonoBehaviour
{
    public int type;

    public float behind = 10f;

    void Update()
    {
        if (transform.position.z < GameMgr.Instance.lineCarControl.transform.position.z - behind)
        {
            gameObject.SetActive(false);
        }
    }

    void OnTriggerEnter(Collider other)
    {
        // Traffic and the near-miss box pass through cards; only the player's car picks them up.
        if (!other.GetComponent<LineCarControl>())
        {
            return;
        }
        switch (type)
        {
            case 0:
                GameMgr.Instance.yellow++;
                break;
            case 1:
                GameMgr.Instance.green++;
                break;
            case 2:
                GameMgr.Instance.blue++;
                break;
        }
        gameObject.SetActive(false);
        ViewPresenterMono<GameInfoViewPresenter, GameInfoView>.Instance.UpdateYGB(GameMgr.Instance.yellow, GameMgr.Instance.green, GameMgr.Instance.blue);
        GameMgr.Instance.CheckPass();
    }
}

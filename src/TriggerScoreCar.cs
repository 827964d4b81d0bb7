using UnityEngine;

/// <summary>
/// The near-miss box: a wide trigger that GameMgr keeps on the player's car. A traffic car that
/// leaves it behind the player, still on the road and without a crash, counts once as a near miss.
/// </summary>
public class TriggerScoreCar : MonoBehaviour
{
    void OnTriggerExit(Collider other)
    {
        AICar car = other.GetComponent<AICar>();
        // A car hidden by a crash or by the pool also leaves the box; those do not count.
        if (car && !car.passed && other.gameObject.activeInHierarchy && !GameMgr.Instance.over
            && car.transform.position.z < transform.position.z)
        {
            car.passed = true;
            GameMgr.Instance.ShowPass(car.transform.position.x);
        }
    }
}

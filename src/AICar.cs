using UnityEngine;

/// <summary>
/// A traffic car from PoolW. It drives along its lane at GameMgr.aiSpeed units a second, towards
/// the player when oncoming, and goes back to the pool once it is well behind the player. State
/// false (paused) freezes it.
/// </summary>
public class AICar : MonoBehaviour
{
    public bool State = true;

    public bool oncoming;

    // Set once the near-miss trigger has counted this car; cleared when it is spawned again.
    public bool passed;

    // How far behind the player it is taken off the road.
    public float behind = 20f;

    void Update()
    {
        if (!State)
        {
            return;
        }
        Vector3 pos = transform.position;
        pos.z += (oncoming ? -1 : 1) * GameMgr.Instance.aiSpeed * Time.deltaTime;
        transform.position = pos;

        if (pos.z < GameMgr.Instance.lineCarControl.transform.position.z - behind)
        {
            PoolW.Instance.HideAICar(gameObject);
        }
    }
}

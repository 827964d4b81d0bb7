using System.Collections;
using UnityEngine;

/// <summary>
/// Starts the race: puts the chosen car on the road, painted its colour, hands it with the spawner
/// and the near-miss trigger to GameMgr and loads the map. Then it runs GameMgr every frame.
/// GameMgr disables it while paused. No countdown: GameMgr's start flag is never set, so the race
/// runs from the first frame.
/// </summary>
public class GamePlay : MonoBehaviour
{
    public static GamePlay Instance;

    // The last-ten-seconds beep.
    public AudioSource countDown;

    // Camera slot 2, kept follow.z behind the car at follow's x and y.
    public Transform CameraFollow3;
    public Vector3 follow;

    public SpawnParent spawnParent;
    public GameObject triggerScoreCar;

    // Where the car starts, from this object (the right-hand lane).
    public Vector3 startOffset = new Vector3(2, 0, 0);

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        PlayShare car = Instantiate(GameContext.gameContext.prefabs[CarManager.Instance.currentCar.id], transform.position + startOffset, Quaternion.identity);
        car.bodyMaterial.SetColor("_DiffuseColor", CarManager.Instance.currentCar.Color);

        GameMgr.Instance.lineCarControl = car.GetComponent<LineCarControl>();
        GameMgr.Instance.spawnParent = spawnParent;
        GameMgr.Instance.triggerScoreCar = triggerScoreCar;
        GameMgr.Instance.InitPlayer();
        GameMgr.Instance.LoadMaps();
        ViewPresenterMono<GameInfoViewPresenter, GameInfoView>.Instance.ShowPanel();
    }

    // Once the run is over (crash or time out) nothing more is counted.
    void Update()
    {
        if (!GameMgr.Instance.over)
        {
            GameMgr.Instance.GameUpdate();
        }
    }

    void LateUpdate()
    {
        GameMgr.Instance.GameLateUpdate();
    }

    public void CameraShake()
    {
        StartCoroutine(Shake());
    }

    // Jolts the camera holder for a third of a second; GameLateUpdate eases it back.
    IEnumerator Shake()
    {
        Transform holder = GameMgr.Instance.lineCarControl.cameraContnier;
        for (float t = 0; t < 0.3f; t += Time.deltaTime)
        {
            holder.localPosition = new Vector3(Random.Range(-0.3f, 0.3f), Random.Range(-0.3f, 0.3f), 0);
            yield return null;
        }
        holder.localPosition = Vector3.zero;
    }
}

using UnityEngine;

/// <summary>
/// The player's car. It drives along +z: CurrentSpeed is km/h and the car moves CurrentSpeed / 3.6
/// units a second. InputSystem hands it steer, throttle and brake every frame through Move, so the
/// car stands still while the input is disabled (paused). Steering moves it across the road and
/// leans the Body by bodyRotationX/Y/Z, which GameMgr sets per camera slot.
/// </summary>
public class LineCarControl : MonoBehaviour
{
    public Rigidbody rigi;
    public Collider collider;

    // km/h
    public float MaxSpeed;
    // km/h gained per second at full throttle
    public float Acc;
    // km/h lost per second while braking
    public float Brake;
    // boost seconds left
    public float Fuel;

    public float CurrentSpeed;
    public int m_GearNum = 1;

    public bool useFull;
    public bool isMoto;
    // Wheel steering turns in gradually; buttons and tilt steer at once.
    public bool wheelControl;

    // Units per second across the road at full lock, and how far from the middle the car may go.
    public float sideSpeed = 8f;
    public float roadHalfWidth = 7f;

    public float bodyRotationX;
    public float bodyRotationY;
    public float bodyRotationZ;

    public GameObject Body;
    public GameObject carLight;
    public GameObject Eff_Eff;
    public GameObject flame;
    public GameObject[] star;

    public Transform cameraFollow1;
    public Transform cameraFollow2;
    public Transform cameraFollow3;
    public Transform cameraContnier;
    public Camera backCamera;

    public LineCarAudio lineCarAudio;
    public AudioSource fullAudioSource;

    float steer;

    /// <summary>
    /// One frame of driving. Once the run is over the throttle is ignored and the car brakes to a
    /// stop. While boosting the car accelerates at twice Acc whether or not the throttle is held.
    /// </summary>
    public void Move(float steerInput, bool throttle, bool brake)
    {
        if (GameMgr.Instance.over)
        {
            throttle = false;
            brake = true;
        }

        if (brake)
        {
            CurrentSpeed -= Brake * Time.deltaTime;
        }
        else if (useFull)
        {
            CurrentSpeed += Acc * 2f * Time.deltaTime;
        }
        else if (throttle)
        {
            CurrentSpeed += Acc * Time.deltaTime;
        }
        else
        {
            // Easing off loses a quarter of the braking rate.
            CurrentSpeed -= Brake * 0.25f * Time.deltaTime;
        }

        // Above MaxSpeed (boost just ended) the speed falls back at the braking rate.
        if (CurrentSpeed > MaxSpeed)
        {
            CurrentSpeed = Mathf.Max(MaxSpeed, CurrentSpeed - (Acc * 2f + Brake) * Time.deltaTime);
        }
        CurrentSpeed = Mathf.Max(0, CurrentSpeed);

        m_GearNum = Mathf.Clamp(1 + (int)(CurrentSpeed / 40f), 1, 6);

        steer = wheelControl ? Mathf.MoveTowards(steer, steerInput, 3f * Time.deltaTime) : steerInput;
        // No sideways movement while standing still.
        float side = steer * sideSpeed * Mathf.Min(1, CurrentSpeed / 30f) * Time.deltaTime;

        Vector3 pos = transform.position;
        pos.x = Mathf.Clamp(pos.x + side, -roadHalfWidth, roadHalfWidth);
        pos.z += CurrentSpeed / 3.6f * Time.deltaTime;
        transform.position = pos;

        Body.transform.localRotation = Quaternion.Euler(-bodyRotationX * Mathf.Abs(steer), bodyRotationY * steer, -bodyRotationZ * steer);

        lineCarAudio.source.pitch = 0.5f + CurrentSpeed / MaxSpeed;
    }

    void OnCollisionEnter(Collision collision)
    {
        // Only AI cars have solid colliders; a car already out of the run does not crash again.
        if (!GameMgr.Instance.over)
        {
            CurrentSpeed = 0;
            GameMgr.Instance.CarCollisionOver(collision.gameObject);
        }
    }
}

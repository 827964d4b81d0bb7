using UnityEngine;

/// <summary>
/// Reads the player's controls and hands them to the car every frame. Control 0 steers by tilt
/// (Input.acceleration.x), 1 by the left/right buttons and 2 by the same buttons as a wheel
/// (LineCarControl.wheelControl turns it in gradually). GameMgr disables it while paused, which
/// also stops the car.
/// </summary>
public class InputSystem : MonoBehaviour
{
    public static InputSystem inputSystem;

    public LineCarControl lineCarControl;

    public bool left;
    public bool right;

    // Tilt of this much (in g) is full lock.
    public float tiltRange = 0.5f;

    int controller = 1;
    bool accel;
    bool brake;

    void Awake()
    {
        inputSystem = this;
    }

    public void Brake(bool b)
    {
        brake = b;
    }

    public void Accel(bool b)
    {
        accel = b;
    }

    public void SwitchController(int type)
    {
        controller = type;
    }

    void Update()
    {
        float steer = 0;
        if (controller == 0)
        {
            steer = Mathf.Clamp(Input.acceleration.x / tiltRange, -1f, 1f);
        }
        else
        {
            if (left)
            {
                steer -= 1;
            }
            if (right)
            {
                steer += 1;
            }
        }
        lineCarControl.Move(steer, accel, brake);
    }
}

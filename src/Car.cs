using UnityEngine;

/// <summary>
/// One car in the garage. Its stats are read from the GameData tables by id and upgrade level, so
/// an upgrade changes what the race car gets.
/// </summary>
public class Car
{
    public int id;

    public string name;

    public int price;

    public bool Locked;

    public Color Color = Color.white;

    // Upgrade levels run from 1 to the length of the car's table in GameData.
    public int SpeedLevel = 1;

    public int BrakeLevel = 1;

    public int FuelLevel = 1;

    public int AccLevel = 1;

    public Car(int id)
    {
        this.id = id;
        name = GameData.carName[id];
        price = GameData.carPrice[id];
        // Only car 0 starts unlocked.
        Locked = id != 0;
    }

    /// <summary>
    /// Top speed in km/h.
    /// </summary>
    public float MaxSpeed
    {
        get { return GameData.carSpeed[id][SpeedLevel - 1]; }
    }

    /// <summary>
    /// Speed lost per second while braking, in km/h.
    /// </summary>
    public float Brake
    {
        get { return GameData.carBrake[id][BrakeLevel - 1]; }
    }

    /// <summary>
    /// Speed gained per second at full throttle, in km/h.
    /// </summary>
    public float Acc
    {
        get { return GameData.carAcc[id][AccLevel - 1]; }
    }

    /// <summary>
    /// Boost length in seconds.
    /// </summary>
    public float Fuel
    {
        get { return GameData.carFuel[id][FuelLevel - 1]; }
    }
}

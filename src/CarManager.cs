using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The garage's cars, one per car prefab, and the one chosen. Starts on car 0.
/// </summary>
public class CarManager
{
    public static CarManager Instance;

    public List<Car> carList = new List<Car>();

    public Car currentCar;

    /// <summary>
    /// Colour being previewed on the cars screen; it becomes the car's own only when applied.
    /// </summary>
    public Color currentColor;

    public CarManager(int count)
    {
        Instance = this;
        for (int i = 0; i < count; i++)
        {
            carList.Add(new Car(i));
        }
        currentCar = carList[0];
        currentColor = currentCar.Color;
    }

    /// <summary>
    /// Moves to the next car, wrapping from the last to the first.
    /// </summary>
    public Car GetNextCar()
    {
        currentCar = carList[(currentCar.id + 1) % carList.Count];
        return currentCar;
    }

    /// <summary>
    /// Moves to the previous car, wrapping from the first to the last.
    /// </summary>
    public Car GetPreCar()
    {
        currentCar = carList[(currentCar.id + carList.Count - 1) % carList.Count];
        return currentCar;
    }
}

/// <summary>
/// Static game tables. Each car's stat table has one value per upgrade level: cars start at level
/// 1, which reads entry 0, and the table length is the highest level. The cost tables have the
/// same length and are indexed by the level being raised, so entry 0 is never charged.
/// </summary>
public class GameData
{
    public static string[] carName = new string[] { "Vesper", "Kestrel GT", "Nighthawk", "Raptor RS", "Phantom X" };

    // Car 0 is free.
    public static int[] carPrice = new int[] { 0, 8000, 15000, 25000, 40000 };

    // Top speed in km/h.
    public static float[][] carSpeed = new float[][]
    {
        new float[] { 160, 170, 180, 190, 200, 210 },
        new float[] { 175, 185, 195, 205, 215, 225 },
        new float[] { 190, 200, 210, 220, 230, 240 },
        new float[] { 205, 215, 225, 235, 245, 255 },
        new float[] { 220, 230, 240, 250, 260, 270 },
    };

    // Speed lost per second while braking, in km/h.
    public static float[][] carBrake = new float[][]
    {
        new float[] { 40, 45, 50, 55, 60, 65 },
        new float[] { 45, 50, 55, 60, 65, 70 },
        new float[] { 50, 55, 60, 65, 70, 75 },
        new float[] { 55, 60, 65, 70, 75, 80 },
        new float[] { 60, 65, 70, 75, 80, 85 },
    };

    // Boost length in seconds.
    public static float[][] carFuel = new float[][]
    {
        new float[] { 3f, 3.5f, 4f, 4.5f, 5f, 5.5f },
        new float[] { 3.5f, 4f, 4.5f, 5f, 5.5f, 6f },
        new float[] { 4f, 4.5f, 5f, 5.5f, 6f, 6.5f },
        new float[] { 4.5f, 5f, 5.5f, 6f, 6.5f, 7f },
        new float[] { 5f, 5.5f, 6f, 6.5f, 7f, 7.5f },
    };

    // Speed gained per second at full throttle, in km/h.
    public static float[][] carAcc = new float[][]
    {
        new float[] { 20, 22, 24, 26, 28, 30 },
        new float[] { 22, 24, 26, 28, 30, 32 },
        new float[] { 24, 26, 28, 30, 32, 34 },
        new float[] { 26, 28, 30, 32, 34, 36 },
        new float[] { 28, 30, 32, 34, 36, 38 },
    };

    // Coins to raise a level from the index to the next one.
    public static int[] maxspeed = new int[] { 0, 500, 1000, 1800, 3000, 4500 };
    public static int[] brake = new int[] { 0, 300, 600, 1000, 1600, 2500 };
    public static int[] fuel = new int[] { 0, 400, 800, 1400, 2200, 3200 };
    public static int[] acc = new int[] { 0, 400, 800, 1400, 2200, 3200 };

    // Player level at which each way opens without buying it.
    public static int endlessOneWayLockedLevel = 1;
    public static int endlessTwoWayLockedLevel = 3;
    public static int timeOneWayLockedLevel = 2;
    public static int timeTwoWayLockedLevel = 4;
    public static int freeOneWayLockedLevel = 1;
    public static int freeTwoWayLockedLevel = 2;

    // Player level at which each scene and time of day opens without buying it.
    public static int scene0dayLockedLevel = 1;
    public static int scene0duskLockedLevel = 2;
    public static int scene0nightLockedLevel = 3;
    public static int scene1dayLockedLevel = 2;
    public static int scene1duskLockedLevel = 3;
    public static int scene1nightLockedLevel = 4;
    public static int scene2dayLockedLevel = 4;
    public static int scene2duskLockedLevel = 5;
    public static int scene2nightLockedLevel = 6;
    public static int scene3dayLockedLevel = 6;
    public static int scene3duskLockedLevel = 8;
    public static int scene3nightLockedLevel = 10;
}

/// <summary>
/// Names of the sound clips SoundManager holds.
/// </summary>
public class MusicName
{
    public const string BGMName0 = "BGM0";

    public const string click = "click";

    public const string Failed = "Failed";

    public const string Success = "Success";

    public const string Car_Horn2 = "Car_Horn2";
}

/// <summary>
/// Resource manager. Only its Instance is used.
/// </summary>
public class ResManager
{
    public static ResManager Instance;

    public ResManager()
    {
        Instance = this;
    }
}

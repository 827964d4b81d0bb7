// What both test classes use: the host's commands, run one after another, and the player's save.
public abstract class GameTest
{
    protected static string Run(params string[] commands)
    {
        string screen = "";
        foreach (string command in commands)
        {
            screen = Host.Execute(command);
        }
        return screen;
    }

    protected static Player Player
    {
        get { return PlayerManager.Instance.player; }
    }
}

/// <summary>
/// Four static parameterless events; C# lets only this class raise them, and other code can only
/// subscribe.
/// </summary>
public class EventBroadcaster
{
    public static event System.Action TouchDown_Click_Event;
    public static event System.Action GameOver_Event;
    public static event System.Action GamePaused_Event;
    public static event System.Action LevelCompleted_Event;
}

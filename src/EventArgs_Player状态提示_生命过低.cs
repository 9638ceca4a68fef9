/*
 * Raises a 生命过低 tip event. Its only payload is the bool _Is过低, set from the 过低 argument on each
 * call.
 */
using BELTELIO;

public class EventArgs_Player状态提示_生命过低 : BELTELIO_EventArgs
{
    public static readonly int _EventID = typeof(EventArgs_Player状态提示_生命过低).GetHashCode();

    public bool _Is过低 { get; private set; }
    public static void Trigger(bool 过低)
    {
        EventArgs_Player状态提示_生命过低 EA = new EventArgs_Player状态提示_生命过低();
        EA._Is过低 = 过低;
        BELTELIO_EventManager.Instance.Trigger(_EventID, EA);
    }

}

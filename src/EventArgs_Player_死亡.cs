/*
 * Raises a 死亡 event with no payload. Each Trigger call sends a new, empty args object through
 * BELTELIO_EventManager.
 */
using BELTELIO;

public class EventArgs_Player_死亡 : BELTELIO_EventArgs
{
    public static readonly int _EventID = typeof(EventArgs_Player_死亡).GetHashCode();

    public static void Trigger()
    {
        EventArgs_Player_死亡 EA = new EventArgs_Player_死亡();
        BELTELIO_EventManager.Instance.Trigger(_EventID, EA);
    }

}

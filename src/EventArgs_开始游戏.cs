/*
 * Raises the 开始游戏 event with no payload. Each call sends a new empty args object under _EventID.
 */
using BELTELIO;

public class EventArgs_开始游戏 : BELTELIO_EventArgs
{
    public static readonly int _EventID = typeof(EventArgs_开始游戏).GetHashCode();

    public static void Trigger()
    {
        EventArgs_开始游戏 EA = new EventArgs_开始游戏();
        BELTELIO_EventManager.Instance.Trigger(_EventID, EA);
    }

}

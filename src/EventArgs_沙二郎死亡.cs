/*
 * Raises the 沙二郎死亡 event with no payload. Each call sends a new empty args object under _EventID.
 */
using BELTELIO;
using UnityEngine;
public class EventArgs_沙二郎死亡 : BELTELIO_EventArgs
{
    public static readonly int _EventID = typeof(EventArgs_沙二郎死亡).GetHashCode();

    public static void Trigger()
    {
        EventArgs_沙二郎死亡 EA = new EventArgs_沙二郎死亡();
        BELTELIO_EventManager.Instance.Trigger(_EventID, EA);
    }
}

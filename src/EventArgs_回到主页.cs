/*
 * Raises the 回到主页 event with no payload. Each call sends a new empty args object under _EventID.
 */
using BELTELIO;
using UnityEngine;

public class EventArgs_回到主页 : BELTELIO_EventArgs
{
    public static readonly int _EventID = typeof(EventArgs_回到主页).GetHashCode();

    public static void Trigger()
    {
        EventArgs_回到主页 EA = new EventArgs_回到主页();
        BELTELIO_EventManager.Instance.Trigger(_EventID, EA);
    }
}

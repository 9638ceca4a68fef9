/*
 * Raises the 切换地图_结束 event with no payload, building a new empty args object on each call.
 */
using BELTELIO;
using UnityEngine;

public class EventArgs_切换地图_结束 : BELTELIO_EventArgs
{
    public static readonly int _EventID = typeof(EventArgs_切换地图_结束).GetHashCode();

    public static void Trigger()
    {
        EventArgs_切换地图_结束 EA = new EventArgs_切换地图_结束();
        BELTELIO_EventManager.Instance.Trigger(_EventID, EA);
    }
}

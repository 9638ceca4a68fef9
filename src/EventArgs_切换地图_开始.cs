/*
 * Raises the 切换地图_开始 event with no payload, building a new empty args object on each call.
 */
using BELTELIO;
using UnityEngine;

public class EventArgs_切换地图_开始 : BELTELIO_EventArgs
{
    public static readonly int _EventID = typeof(EventArgs_切换地图_开始).GetHashCode();

    public static void Trigger()
    {
        EventArgs_切换地图_开始 EA = new EventArgs_切换地图_开始();
        BELTELIO_EventManager.Instance.Trigger(_EventID, EA);
    }
}

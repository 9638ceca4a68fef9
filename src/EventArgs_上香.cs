/*
 * Raises a 上香 event with two map-name strings and a 需要提示 flag, dispatched through
 * BELTELIO_EventManager.
 */
using BELTELIO;
using UnityEngine;

public class EventArgs_上香 : BELTELIO_EventArgs
{
    public static readonly int _EventID = typeof(EventArgs_上香).GetHashCode();

    public string 大地图名字 { get; set; }
    public string 小地图名字 { get; set; }
    public bool 需要提示 { get; set; }

    /// <summary>
    /// 需要提示 defaults to true, so a two-argument call raises the event with the flag set. Pass false
    /// explicitly to clear it.
    /// </summary>
    public static void Trigger(string 大地图名字, string 小地图名字, bool 需要提示 = true)
    {
        EventArgs_上香 EA = new EventArgs_上香();
        EA.大地图名字 = 大地图名字;
        EA.小地图名字 = 小地图名字;
        EA.需要提示 = 需要提示;
        BELTELIO_EventManager.Instance.Trigger(_EventID, EA);
    }
}

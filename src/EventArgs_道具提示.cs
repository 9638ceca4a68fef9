/*
 * Raises a 道具提示 event that carries a DataInfo_Porp reference, stored as passed, through
 * BELTELIO_EventManager under _EventID.
 */
using BELTELIO;
using UnityEngine;

public class EventArgs_道具提示 : BELTELIO_EventArgs
{
    public static readonly int _EventID = typeof(EventArgs_道具提示).GetHashCode();

    public DataInfo_Porp info { get; set; }
    public static void Trigger(DataInfo_Porp info)
    {
        EventArgs_道具提示 EA = new EventArgs_道具提示();
        EA.info = info;
        BELTELIO_EventManager.Instance.Trigger(_EventID, EA);
    }
}

/*
 * Raises a 章节提示 event carrying the int 章节ID, which is publicly settable on the args object.
 */
using BELTELIO;
using UnityEngine;

public class EventArgs_章节提示 : BELTELIO_EventArgs
{
    public static readonly int _EventID = typeof(EventArgs_章节提示).GetHashCode();

    public int _章节ID { get; set; }

    public static void Trigger(int 章节ID)
    {
        EventArgs_章节提示 EA = new EventArgs_章节提示();
        EA._章节ID = 章节ID;
        BELTELIO_EventManager.Instance.Trigger(_EventID, EA);
    }

}

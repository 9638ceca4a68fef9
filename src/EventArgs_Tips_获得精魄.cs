/*
 * Raises a 获得精魄 tip event carrying a Sprite and a string through BELTELIO_EventManager under
 * _EventID.
 */
using BELTELIO;
using UnityEngine;

public class EventArgs_Tips_获得精魄 : BELTELIO_EventArgs
{
    public static readonly int _EventID = typeof(EventArgs_Tips_获得精魄).GetHashCode();

    /// <summary>
    /// These setters are public, unlike most payloads in these events, so any code holding the args
    /// object can overwrite them.
    /// </summary>
    public Sprite _Sprite { get; set; }
    public string _Str { get; set; }
    public static void Trigger(Sprite sprite, string str)
    {
        EventArgs_Tips_获得精魄 EA = new EventArgs_Tips_获得精魄();
        EA._Sprite = sprite;
        EA._Str = str;
        BELTELIO_EventManager.Instance.Trigger(_EventID, EA);
    }
}

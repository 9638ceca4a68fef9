/*
 * Raises a status-tip event carrying a text string and a Transform. Both are wrapped in a new args
 * object and dispatched by BELTELIO_EventManager.
 */
using BELTELIO;
using UnityEngine;

public class EventArgs_Player状态提示 : BELTELIO_EventArgs
{
    public static readonly int _EventID = typeof(EventArgs_Player状态提示).GetHashCode();

    public string _Tips { get; private set; }
    /// <summary>
    /// Holds the caller's Transform reference itself, and a null tips or Transform is stored
    /// exactly as given.
    /// </summary>
    public Transform _Tsf_PlayerUI { get; private set; }

    public static void Trigger(string tips, Transform tsf_PlayerUI)
    {
        EventArgs_Player状态提示 EA = new EventArgs_Player状态提示();
        EA._Tips = tips;
        EA._Tsf_PlayerUI = tsf_PlayerUI;
        BELTELIO_EventManager.Instance.Trigger(_EventID, EA);
    }
}

/*
 * Raises a 蓄力 change event by wrapping the current, change and maximum floats in a new args object
 * keyed by _EventID.
 */
using BELTELIO;

public class EventArgs_Player_蓄力_Change : BELTELIO_EventArgs
{
    public static readonly int _EventID = typeof(EventArgs_Player_蓄力_Change).GetHashCode();

    /// <summary>
    /// Because of the private setters, these values can only be set inside Trigger and are
    /// read-only to listeners.
    /// </summary>
    public float _当前Val { get; private set; }
    public float _变动Val { get; private set; }
    public float _最大Val { get; private set; }

    public static void Trigger(float 当前Val, float 变动Val, float 最大Val)
    {
        EventArgs_Player_蓄力_Change EA = new EventArgs_Player_蓄力_Change();
        EA._当前Val = 当前Val;
        EA._变动Val = 变动Val;
        EA._最大Val = 最大Val;
        BELTELIO_EventManager.Instance.Trigger(_EventID, EA);
    }
}

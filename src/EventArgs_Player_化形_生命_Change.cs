/*
 * Raises a 化形_生命 change event. Trigger copies the current, change and maximum floats into a new
 * args object and dispatches it through BELTELIO_EventManager, keyed by _EventID.
 */
using BELTELIO;

public class EventArgs_Player_化形_生命_Change : BELTELIO_EventArgs
{
    public static readonly int _EventID = typeof(EventArgs_Player_化形_生命_Change).GetHashCode();

    public float _当前Val { get; private set; }
    public float _变动Val { get; private set; }
    public float _最大Val { get; private set; }

    /// <summary>
    /// The three parameters are positional floats, so swapped arguments still compile. Trigger(80,
    /// -20, 100) gives _当前Val 80, _变动Val -20 and _最大Val 100.
    /// </summary>
    public static void Trigger(float 当前Val, float 变动Val, float 最大Val)
    {
        EventArgs_Player_化形_生命_Change EA = new EventArgs_Player_化形_生命_Change();
        EA._当前Val = 当前Val;
        EA._变动Val = 变动Val;
        EA._最大Val = 最大Val;
        BELTELIO_EventManager.Instance.Trigger(_EventID, EA);
    }
}

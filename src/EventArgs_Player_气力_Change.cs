/*
 * Raises a 气力 change event with four floats, including both _当前最大Val and _最大Val. Trigger stores
 * them without checking how they relate.
 */
using BELTELIO;

public class EventArgs_Player_气力_Change : BELTELIO_EventArgs
{
    public static readonly int _EventID = typeof(EventArgs_Player_气力_Change).GetHashCode();

    public float _当前Val { get; private set; }
    public float _变动Val { get; private set; }
    public float _当前最大Val { get; private set; }
    public float _最大Val { get; private set; }

    /// <summary>
    /// Order is current, change, current maximum, maximum. All four are floats, so a swap compiles
    /// silently.
    /// </summary>
    public static void Trigger(float 当前Val, float 变动Val, float 当前最大Val, float 最大Val)
    {
        EventArgs_Player_气力_Change EA = new EventArgs_Player_气力_Change();
        EA._当前Val = 当前Val;
        EA._变动Val = 变动Val;
        EA._当前最大Val = 当前最大Val;
        EA._最大Val = 最大Val;
        BELTELIO_EventManager.Instance.Trigger(_EventID, EA);
    }
}

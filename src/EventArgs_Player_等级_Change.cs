/*
 * Raises a 等级 change event whose only payload is one integer. That integer is set from the
 * argument and dispatched through BELTELIO_EventManager under _EventID.
 */
using BELTELIO;

public class EventArgs_Player_等级_Change : BELTELIO_EventArgs
{
    public static readonly int _EventID = typeof(EventArgs_Player_等级_Change).GetHashCode();

    public int _当前Val { get; private set; }

    public static void Trigger(int 当前Val)
    {
        EventArgs_Player_等级_Change EA = new EventArgs_Player_等级_Change();
        EA._当前Val = 当前Val;
        BELTELIO_EventManager.Instance.Trigger(_EventID, EA);
    }
}

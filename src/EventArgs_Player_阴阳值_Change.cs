/*
 * Raises a 阴阳值 change event with a _是阳 flag plus current and maximum floats. This payload carries
 * no change amount.
 */
using BELTELIO;

public class EventArgs_Player_阴阳值_Change : BELTELIO_EventArgs
{
    public static readonly int _EventID = typeof(EventArgs_Player_阴阳值_Change).GetHashCode();

    public bool _是阳 { get; private set; }
    public float _当前Val { get; private set; }
    public float _最大Val { get; private set; }
    /// <summary>
    /// The flag comes first, so Trigger(true, 30, 100) sets _是阳 true, _当前Val 30 and _最大Val 100.
    /// </summary>
    public static void Trigger(bool 是阳, float 当前Val, float 最大Val)
    {
        EventArgs_Player_阴阳值_Change EA = new EventArgs_Player_阴阳值_Change();
        EA._是阳 = 是阳;
        EA._当前Val = 当前Val;
        EA._最大Val = 最大Val;
        BELTELIO_EventManager.Instance.Trigger(_EventID, EA);
    }
}

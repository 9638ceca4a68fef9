/*
 * Raises a 豆子 change event. Unlike most change events here, its current, change and maximum values
 * are ints, copied into a new args object per call.
 */
using BELTELIO;

public class EventArgs_Player_豆子_Change : BELTELIO_EventArgs
{
    public static readonly int _EventID = typeof(EventArgs_Player_豆子_Change).GetHashCode();

    public int _当前Val { get; private set; }
    public int _变动Val { get; private set; }
    public int _最大Val { get; private set; }

    /// <summary>
    /// Trigger only stores what it receives, so a negative 变动Val or a current value above 最大Val
    /// passes through unchanged.
    /// </summary>
    public static void Trigger(int 当前Val, int 变动Val, int 最大Val)
    {
        EventArgs_Player_豆子_Change EA = new EventArgs_Player_豆子_Change();
        EA._当前Val = 当前Val;
        EA._变动Val = 变动Val;
        EA._最大Val = 最大Val;
        BELTELIO_EventManager.Instance.Trigger(_EventID, EA);
    }
}

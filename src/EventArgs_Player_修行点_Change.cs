/*
 * Event args for a 修行点 change, carrying one integer value. Trigger builds the args and dispatches
 * them through BELTELIO_EventManager under _EventID.
 */
using BELTELIO;

/// <summary>
/// 玩家切换修行点的时候会触发,当前生命值=修行点生命值
/// </summary>
public class EventArgs_Player_修行点_Change : BELTELIO_EventArgs
{
    // 事件ID
    public static readonly int _EventID = typeof(EventArgs_Player_修行点_Change).GetHashCode();

    public int _当前Val { get; private set; }

    // 创建并触发事件
    public static void Trigger(int 当前Val)
    {
        var args = new EventArgs_Player_修行点_Change();
        args._当前Val = 当前Val;
        BELTELIO_EventManager.Instance.Trigger(_EventID, args);
    }
}

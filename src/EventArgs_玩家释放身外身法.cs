/*
 * Raises a 身外身法 event carrying a list of EnemyAI_猴子猴孙 supplied by the caller.
 */
using BELTELIO;
using System.Collections.Generic;

public class EventArgs_玩家释放身外身法 : BELTELIO_EventArgs
{
    public static readonly int _EventID = typeof(EventArgs_玩家释放身外身法).GetHashCode();

    public List<EnemyAI_猴子猴孙> _List_猴子猴孙 { get; private set; }

    public static void Trigger(List<EnemyAI_猴子猴孙> list_猴子猴孙)
    {
        EventArgs_玩家释放身外身法 EA = new EventArgs_玩家释放身外身法();
        // The args object holds the caller's list reference, so later changes to that list show
        // through _List_猴子猴孙.
        EA._List_猴子猴孙 = list_猴子猴孙;
        BELTELIO_EventManager.Instance.Trigger(_EventID, EA);
    }
}

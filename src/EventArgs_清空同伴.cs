/*
 * Raises a 清空同伴 event carrying the single bool _有烟雾生成.
 */
using BELTELIO;

public class EventArgs_清空同伴 : BELTELIO_EventArgs
{
    public static readonly int _EventID = typeof(EventArgs_清空同伴).GetHashCode();


    /// <summary>
    /// This is a public field rather than a property, so any code holding the args object can both
    /// read and change it.
    /// </summary>
    public bool _有烟雾生成;

    public static void Trigger(bool 有烟雾生成)
    {
        EventArgs_清空同伴 EA = new EventArgs_清空同伴();
        EA._有烟雾生成 = 有烟雾生成;

        BELTELIO_EventManager.Instance.Trigger(_EventID, EA);
    }

}

/*
 * Raises a 重生 event with no payload. Each call builds an empty args object and dispatches it under
 * _EventID.
 */
using BELTELIO;

public class EventArgs_Player重生 : BELTELIO_EventArgs
{
    public static readonly int _EventID = typeof(EventArgs_Player重生).GetHashCode();

    public static void Trigger()
    {
        EventArgs_Player重生 EA = new EventArgs_Player重生();
        BELTELIO_EventManager.Instance.Trigger(_EventID, EA);
    }
}

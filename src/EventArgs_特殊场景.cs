/*
 * Raises a 特殊场景 event. It names one scene from the nested enum and says whether that scene is
 * being entered (_是进入 true) or left.
 */
using BELTELIO;

public class EventArgs_特殊场景 : BELTELIO_EventArgs
{
    public enum Type_EventArgs_特殊场景
    {
        滑沙,
        飞机大战,
        下地狱100层,
        紫蛛儿,
        马楼跳跳跳,
        马楼划龙舟,
        /// <summary>
        /// All is an ordinary member with value 6, after the six scenes numbered 0 through 5.
        /// Nothing in this class gives it special handling.
        /// </summary>
        All,
    }
    public static readonly int _EventID = typeof(EventArgs_特殊场景).GetHashCode();

    public Type_EventArgs_特殊场景 _特殊场景 { get; set; }
    public bool _是进入 { get; set; }

    public static void Trigger(Type_EventArgs_特殊场景 特殊场景, bool 是进入)
    {
        EventArgs_特殊场景 EA = new EventArgs_特殊场景();
        EA._特殊场景 = 特殊场景;
        EA._是进入 = 是进入;
        BELTELIO_EventManager.Instance.Trigger(_EventID, EA);
    }
}

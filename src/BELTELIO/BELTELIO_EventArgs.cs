namespace BELTELIO
{
    /// <summary>
    /// 事件参数基类/
    /// </summary>
    public class BELTELIO_EventArgs
    {
    }
}

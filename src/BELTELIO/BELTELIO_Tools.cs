namespace BELTELIO
{
    /// <summary>
    /// 工具/
    /// </summary>
    public class BELTELIO_Tools
    {
    }
}

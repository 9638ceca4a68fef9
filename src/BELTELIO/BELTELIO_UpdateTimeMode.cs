/*
 * Selects which per-tick value BELTELIO_Timer.UpdateTime adds to its timer.
 */
namespace BELTELIO
{
    /// <summary>
    /// 计时器时间更新的模式/
    /// </summary>
    public enum BELTELIO_UpdateTimeMode : int
    {
        默认,
        未缩放时间,
        帧计算,
    }
}

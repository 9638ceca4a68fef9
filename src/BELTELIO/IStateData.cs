namespace BELTELIO
{
    /// <summary>
    /// 状态机Data标记接口/
    /// </summary>
    public interface IStateData
    {
    }
}

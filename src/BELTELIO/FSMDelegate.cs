namespace BELTELIO
{
    /// <summary>
    /// 状态切换委托/
    /// </summary>
    public delegate void FSMDelegate<TStateName>(TStateName oldStateName, TStateName newStateName) where TStateName : System.Enum;
}

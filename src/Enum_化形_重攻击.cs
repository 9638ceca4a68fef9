/// <summary>
/// 状态枚举/
/// </summary>
public enum Enum_化形_重攻击 : int
{
    /// <summary>
    /// 普通 is 0, so an unset field means 普通.
    /// </summary>
    普通,
    撑杆跳,
    大风车,
    识破,
    空中龙车
}

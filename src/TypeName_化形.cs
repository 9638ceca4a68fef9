/// <summary>
/// 状态枚举/
/// </summary>
public enum TypeName_化形 : int
{
    /// <summary>
    /// 正常移动 is 0, the default of an unset field.
    /// </summary>
    正常移动,
    受击,
    轻攻击,
    重攻击,
    闪避,
    寅虎格挡
}

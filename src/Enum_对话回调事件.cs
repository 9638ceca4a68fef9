/// <summary>
/// 对话回调事件枚举
/// </summary>
public enum Enum_对话回调事件
{
    /// <summary>
    /// As the first member, NULL has the value 0 and is this enum's default.
    /// </summary>
    NULL,
    解锁_定身术,
    解锁_化形_广智,
    解锁_精魄_幽魂,
    解锁_聚形散气,
    解锁_身外身法,
    解锁_出租云,
    解锁_AK,
    解锁_削弱黄风大圣,
    解锁_猪八戒,
    解锁_四姐,
    解锁_化形_寅虎,
    解锁_化形_黄龙,
    解锁_萍萍,
    解锁_猪八戒_动态,
}

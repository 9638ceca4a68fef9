/// <summary>
/// UI状态枚举
/// by.Tool_Table.TransToEnum_UIState
/// </summary>
public enum Enum_UIState
{
    /// <summary>
    /// 默认主页 is 0, the default of an unset field.
    /// </summary>
    默认主页,
    切换地图,
    游戏主界面,
    游戏暂停界面,
    对话界面,
}

/// <summary>
/// 修行加点BuffID(和SOData_PlayerLevel里的BuffID对应)/
/// </summary>
public enum Player_Buff_Level_ID
{
    /// <summary>
    /// The values are buff IDs, the keys that F_Get_PlayerLevel_BuffVal looks up.
    /// </summary>
    _轻棍攻击距离 = 1901,
    _轻棍积蓄比率 = 1902,
    _气息不绝 = 1903,
    _蓄力听风_伤害额外倍率 = 1904,
    _本命荒_残影蓄力_额外伤害值 = 1905,
}

/// <summary>
/// 聚形散气的内部状态/
/// </summary>
public enum PlayerState_聚形散气_State : int
{
    /// <summary>
    /// Values follow declaration order; inserting a member shifts later ones.
    /// </summary>
    正常移动,
    喝酒,
    翻滚,
    跳跃,
    蓄力,
}

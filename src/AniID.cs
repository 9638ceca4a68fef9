/*
 * Caches Animator ids for the player's animation names. Each static readonly int is computed once,
 * when the class is first used, by running Animator.StringToHash on its string. Animation calls
 * can then pass an int instead of hashing a string on every call.
 */
using UnityEngine;

/// <summary>
/// The class is static and holds no instance state, so every reader shares the same ids. An id only
/// matches if its string equals the name in the Animator controller exactly, including the Chinese
/// characters and underscores. Renaming only one side gives no compile error but leaves an id that
/// matches nothing.
/// </summary>
public static class AniID
{

    #region 玩家的动作

    public static readonly int _Player_站立 = Animator.StringToHash("站立");
    public static readonly int _Player_跑步 = Animator.StringToHash("跑步");


    public static readonly int _Player_AK_移动 = Animator.StringToHash("AK_移动");
    public static readonly int _Player_AK_站立 = Animator.StringToHash("AK_站立");
    public static readonly int _Player_棍花 = Animator.StringToHash("棍花");
    public static readonly int _Player_移动棍花 = Animator.StringToHash("移动棍花");
    public static readonly int _Player_举爆竹_移动 = Animator.StringToHash("举爆竹_移动");
    public static readonly int _Player_举爆竹_站立 = Animator.StringToHash("举爆竹_站立");
    public static readonly int _Player_轻攻击1 = Animator.StringToHash("轻攻击1");
    public static readonly int _Player_轻攻击2 = Animator.StringToHash("轻攻击2");
    public static readonly int _Player_轻攻击3 = Animator.StringToHash("轻攻击3");

    public static readonly int _Player_蓄力攻击0 = Animator.StringToHash("蓄力攻击0");
    public static readonly int _Player_蓄力攻击1 = Animator.StringToHash("蓄力攻击1");
    public static readonly int _Player_蓄力攻击2 = Animator.StringToHash("蓄力攻击2");
    public static readonly int _Player_蓄力攻击4豆 = Animator.StringToHash("蓄力攻击4豆");
    public static readonly int _Player_跳跃重击 = Animator.StringToHash("跳跃重击");

    public static readonly int _Player_定身术 = Animator.StringToHash("定身术");
    public static readonly int _Player_破影一击 = Animator.StringToHash("破影一击");

    public static readonly int _Player_跳跃 = Animator.StringToHash("跳跃");
    public static readonly int _Player_翻滚 = Animator.StringToHash("翻滚");
    public static readonly int _Player_喝酒 = Animator.StringToHash("喝酒");
    public static readonly int _Player_打坐 = Animator.StringToHash("打坐");
    public static readonly int _Player_向前闪 = Animator.StringToHash("向前闪");
    public static readonly int _Player_完美闪避 = Animator.StringToHash("完美闪避");
    public static readonly int _Player_斩棍式 = Animator.StringToHash("斩棍式");
    public static readonly int _Player_破棍式 = Animator.StringToHash("破棍式");

    public static readonly int _Player_倒地 = Animator.StringToHash("倒地");
    public static readonly int _Player_受击 = Animator.StringToHash("受击");
    public static readonly int _Player_死亡前跳跃 = Animator.StringToHash("死亡前跳跃");

    public static readonly int _Player_滴滴 = Animator.StringToHash("滴滴");
    public static readonly int _Player_滑行_金箍棒 = Animator.StringToHash("滑行_金箍棒");
    public static readonly int _Player_虚弱动作 = Animator.StringToHash("虚弱动作");

    /// <summary>
    /// These last two strings are hashed the same way as the rest. StringToHash treats state names
    /// and parameter names alike, so the caller decides which Animator method receives the id.
    /// </summary>
    public static readonly int _Player_AK = Animator.StringToHash("AK");

    public static readonly int _Player_划船速度 = Animator.StringToHash("划船速度");
    #endregion
}

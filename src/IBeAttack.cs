/*
 * AttackInfo bundles the numbers and flags of one hit. IBeAttack is the contract for any target
 * that receives one through BeAttack, alongside a side ID, a hit position and a knockback
 * strength.
 */
using UnityEngine;

public class AttackInfo
{
    #region 攻击数据

    public float atk_生命;
    public float atk_僵直;
    public float atk_阴阳;
    public float atk_击退力度;
    public bool atk_Is远程;
    public bool atk_Is地面;
    public Vector2 atk_Pos = Vector2.zero;
    /// <summary>
    /// 是否有僵直
    /// </summary>
    public bool atk_有僵直 = true;
    /// <summary>
    /// 是否强破坏力
    /// </summary>
    public bool atk_强破坏力;

    /// <summary>
    /// 是否可以被闪避、无敌等技能抵消
    /// </summary>
    public bool atk_可以被闪避 = true;

    /// <summary>
    /// 硬直是虚弱动作
    /// </summary>
    public bool atk_硬直是虚弱动作;

    /// <summary>
    /// 强制受击
    /// </summary>
    public bool atk_强制受击;

    /// <summary>
    /// 受击时长 >0 时 生效
    /// </summary>
    public float atk_受击时长 = -1;
    #endregion

    #region 构造

    public AttackInfo()
    {

    }

    /// <summary>
    /// Sets only atk_生命. Every other field keeps its declared default, so 有僵直 and 可以被闪避 start true
    /// and 受击时长 starts at -1.
    /// </summary>
    public AttackInfo(float atk_生命)
    {
        this.atk_生命 = atk_生命;
    }

    #endregion
}

public interface IBeAttack
{
    int _阵营 { get; set; }
    Vector2 _BeAttack_Pos { get; set; }
    float _BeAttack_击退力度 { get; set; }
    /// <summary>
    /// This is a default interface member. Implementers that don't declare it return false, and it
    /// is reachable only through an IBeAttack reference.
    /// </summary>
    bool _开启反弹弹道 => false;
    void BeAttack(AttackInfo attackInfo);
}

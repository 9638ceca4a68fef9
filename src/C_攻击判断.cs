/*
 * A melee hitbox. Each IBeAttack of another faction that enters the trigger is damaged once per
 * activation, tracked in the hash set. The list tracks who is inside now, so F_对范围人员造成伤害 can hit
 * them again. OnEnable clears both, so re-enabling starts a fresh attack, and every hit raises
 * _攻击命中回调.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 攻击判断(近战判定框)/ 每次激活对每个其他阵营的受击者只造成一次伤害/
/// </summary>
public class C_攻击判断 : MonoBehaviour
{
    public Transform _Tsf_攻击位置;
    public int _阵营;

    public float _伤害;
    public float _僵直伤害;
    public float _击退力度;
    public float _阴阳伤害;

    public bool _开启僵直效果 = true;
    public bool _是地面伤害;
    public bool _可以被闪避 = true;
    public bool _是强破坏力;

    public event Action _攻击命中回调;

    /// <summary>
    /// 本次激活已受击的人员/
    /// </summary>
    private readonly HashSet<IBeAttack> _Hash_本次受击人员 = new HashSet<IBeAttack>();
    /// <summary>
    /// 当前在范围内的人员/
    /// </summary>
    private readonly List<IBeAttack> _List_范围内人员 = new List<IBeAttack>();

    public void F_清空回调()
    {
        _攻击命中回调 = null;
    }

    private void OnEnable()
    {
        _Hash_本次受击人员.Clear();
        _List_范围内人员.Clear();
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (!collision.TryGetComponent<IBeAttack>(out var be) || be._阵营 == _阵营) return;
        // A target joins the in-range list even if already hit, so repeat damage still reaches it.
        if (!_List_范围内人员.Contains(be)) _List_范围内人员.Add(be);
        if (_Hash_本次受击人员.Contains(be)) return;
        _Hash_本次受击人员.Add(be);
        F_造成伤害(be);
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        // Leaving removes a target from the range list only. The hash still holds it, so
        // re-entering during the same activation deals no new hit.
        if (collision.TryGetComponent<IBeAttack>(out var be)) _List_范围内人员.Remove(be);
    }

    /// <summary>
    /// 对当前范围内的所有人员再造成一次伤害(持续伤害用)/
    /// </summary>
    public void F_对范围人员造成伤害()
    {
        // Destroyed Unity objects are dropped first, since Unity's == reports them as null.
        _List_范围内人员.RemoveAll(be => be is UnityEngine.Object o && o == null);
        // The loop walks a copy, so changes to the list during BeAttack do not disturb it.
        foreach (var be in _List_范围内人员.ToArray())
        {
            if (be._阵营 != _阵营) F_造成伤害(be);
        }
    }

    private void F_造成伤害(IBeAttack be)
    {
        be.BeAttack(new AttackInfo()
        {
            atk_生命 = _伤害,
            atk_僵直 = _僵直伤害,
            atk_阴阳 = _阴阳伤害,
            atk_击退力度 = _击退力度,
            atk_Pos = _Tsf_攻击位置 != null ? _Tsf_攻击位置.position : transform.position,
            atk_Is远程 = false,
            atk_Is地面 = _是地面伤害,
            atk_强破坏力 = _是强破坏力,
            atk_有僵直 = _开启僵直效果,
            atk_可以被闪避 = _可以被闪避,
        });
        _攻击命中回调?.Invoke();
    }
}

/*
 * Slide obstacle that hits once and then removes itself. When a collider with IBeAttack from
 * another faction enters, it raises the hit callback and deals an AttackInfo built from the damage
 * and knockback fields. It then marks itself dead, spawns the death effect and deactivates. Show,
 * hide and reset methods let outside code bring it back according to _Is死亡.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class C_滑沙_障碍物 : MonoBehaviour,IEnemy
{
    [SerializeField] protected Collider2D _Co2D;
    [SerializeField] protected GameObject _GO_死亡特效;


    public int _阵营 = 2;
    public float _伤害 = 20;
    public float _击退力度 = 20;
    public bool _Is死亡;

    /// <summary>
    /// Collects targets already hit since the last enable, so one target is not damaged twice.
    /// </summary>
    protected HashSet<IBeAttack> _Hsah_本次受击人员 = new HashSet<IBeAttack>();
    /// <summary>
    /// Starts with an empty handler so the event can be invoked without a null check.
    /// </summary>
    public event Action _攻击命中回调 = () => { };
    /// <summary>
    /// Clearing on enable lets a reactivated obstacle hit the same player again.
    /// </summary>
    private void OnEnable()
    {
        _Hsah_本次受击人员.Clear();
    }
    public void F_显示()
    {
        if (_Is死亡)
        {
            gameObject.SetActive(false);
        }
        else
        {
            _Co2D.enabled = true;
            gameObject.SetActive(true);
        }
    }
    /// <summary>
    /// Clears the dead state and re-enables the collider, but does not activate the GameObject.
    /// F_显示 has to follow for the obstacle to reappear.
    /// </summary>
    public void F_重置()
    {
        _Is死亡 = false;
        _Co2D.enabled = true;
    }
    /// <summary>
    /// Like F_显示, this deactivates the obstacle when dead and activates it otherwise.
    /// </summary>
    public void F_隐藏()
    {
        if (_Is死亡)
        {
            gameObject.SetActive(false);
        }
        else
        {
            gameObject.SetActive(true);
            _Co2D.enabled = true;
        }
    }
    /// <summary>
    /// Virtual, so subclasses can change what happens on contact.
    /// </summary>
    protected virtual void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.TryGetComponent(out IBeAttack iba))
        {
            // The default _阵营 of 2 ignores targets whose _阵营 is also 2.
            if (iba._阵营 == _阵营)
            {
                return;
            }
            // The target is added to the set before BeAttack, so a re-entrant trigger during the
            // hit is also ignored.
            if (_Hsah_本次受击人员.Contains(iba))
            {
                return;
            }
            _攻击命中回调();
            _Hsah_本次受击人员.Add(iba);
            iba.BeAttack(new AttackInfo
            {
                atk_生命 = _伤害,
                atk_僵直 = 0,
                atk_击退力度 = _击退力度,
                atk_Pos = transform.position,
                atk_Is远程 = false,
                atk_Is地面 = false,
                atk_强破坏力 = false
            });
            // After one hit the obstacle is dead. F_显示 and F_隐藏 then keep it inactive until F_重置.
            _Is死亡 = true;
            Instantiate(_GO_死亡特效, transform.position, Quaternion.identity);
            gameObject.SetActive(false);
        }
    }

}

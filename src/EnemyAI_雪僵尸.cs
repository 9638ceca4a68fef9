/*
 * Adds a disguise to the 狼剑客 AI: while _已重置需静止 is set, a static sprite on _SR_静止 stands in for the
 * model. F_重置 and Init arm the flag from _需要伪装, ChangeState records in _可以修改_已重置需静止 whether the
 * machine is moving to a non-站立 state, and EnemyState_雪僵尸_站立 reads both flags to stay disguised or
 * clear it. No 散步 state is registered.
 */
using System.Collections.Generic;
using UnityEngine;
using BELTELIO;

public class EnemyAI_雪僵尸 : EnemyAI_狼剑客
{
    public bool _需要伪装 = true;
    public bool _已重置需静止;
    public bool _可以修改_已重置需静止;
    public SpriteRenderer _SR_静止;
    public List<Sprite> _List_静止_Sprite;

    public override void F_重置()
    {
        base.F_重置();
        _已重置需静止 = _需要伪装;
    }

    public override void BeAttack(AttackInfo attackInfo)
    {
        base.BeAttack(attackInfo);

        // An alpha above 0.5 is the test that the disguise is showing; a hit then drops it after
        // the base handling.
        if(_SR_静止.color.a>0.5f)
        {
            _SR_静止.SetAlpha(0);
            F_取消静止伪装();
        }
    }

    public override void Init()
    {
        if (_已经进入初始化)
        {
            Debug.Log(name + ">>已经初始化！");
            return;
        }
        _已经进入初始化 = true;


        //获取参数
        var DATA = _Data;




        //填充状态表
        _可以修改_已重置需静止 = false;
        _已重置需静止 = _需要伪装;
        _FSM.AddState(EnemyStateName_Type.站立, new EnemyState_雪僵尸_站立().Init(DATA));
        _FSM.AddState(EnemyStateName_Type.追击, new EnemyState_狼剑客_追击().Init(DATA));
        _FSM.AddState(EnemyStateName_Type.攻击, new EnemyState_雪僵尸_攻击().Init(DATA));
        _FSM.AddState(EnemyStateName_Type.受击, new EnemyState_狼剑客_受击().Init(DATA));
        _FSM.AddState(EnemyStateName_Type.死亡, new EnemyState_雪僵尸_死亡().Init(DATA));

        //随机选择静止姿势
        F_随机静止姿势();
    }

    public override void ChangeState(EnemyStateName_Type state)
    {
        // Set before base.ChangeState so the exiting 站立 state can tell whether to clear the
        // disguise.
        _可以修改_已重置需静止 = state != EnemyStateName_Type.站立;

        base.ChangeState(state);
    }

    public virtual void F_随机静止姿势()
    {
        _SR_静止.SetAlpha(1);
        // Random.Range with int bounds excludes the max, so any index from 0 to Count-1 can be
        // chosen; the list needs at least one sprite.
        _SR_静止.sprite = _List_静止_Sprite[Random.Range(0, _List_静止_Sprite.Count)];
    }
    public virtual void F_取消静止伪装()
    {
        _SR_静止.SetAlpha(0);
        _Data._Mono组件._SR_Model.SetAlpha(1);
    }
}

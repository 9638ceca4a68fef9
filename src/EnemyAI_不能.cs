/*
 * A boss variant that adds an invincibility flag, an attack stance that halves damage and blocks
 * stagger, and a phase flag that rejects 定身. It reuses the shared boss states, except for its own
 * attack state.
 */
using UnityEngine;
using BELTELIO;
using UnityEngine.Serialization;



#region Boss
public class EnemyAI_不能 : EnemyAI_Boss
{
    [HideInInspector] public bool _无敌;
    public bool _攻击架势;
    public bool _转阶段;//锁死

    public override Enum_对话 _对话类型_见面 => Enum_对话.不能前置对话;
    public override Enum_对话 _对话类型_死亡 => Enum_对话.NULL;


    public override void F_添加状态()
    {
        _FSM.AddState(EnemyStateName_Type.站立, new EnemyState_Boss_站立().Init(_Data));
        _FSM.AddState(EnemyStateName_Type.受击, new EnemyState_Boss_受击().Init(_Data));
        _FSM.AddState(EnemyStateName_Type.死亡, new EnemyState_Boss_死亡().Init(_Data));
        _FSM.AddState(EnemyStateName_Type.追击, new EnemyState_Boss_追击().Init(_Data));
        //aim：攻击架势 受击方式不一样 
        _FSM.AddState(EnemyStateName_Type.攻击, new EnemyState_不能_攻击().Init(_Data));
    }



    public override void BeAttack(AttackInfo attackInfo)
    {
        // Invincibility is checked before every other rule, so no damage, flash, knockback or
        // stagger build-up happens.
        if (_无敌) return;
        if (_Data._Is死亡) return;
        if (_Data._Is虚幻) return;

        //illustrate：如果被定住就追加“固定的生命伤害”
        if (_Is被定)
        {
            Debug.Log($"<<{name}>>_Is被定前_被攻击<<{attackInfo.atk_生命}>>");

            attackInfo.atk_生命 += MyDataManager.Instance.F_Get_PlayerLevel_BuffVal(1402);//技能效果 附加对定身的伤害
            attackInfo.atk_生命 = attackInfo.atk_生命 * (1f + MyDataManager.Instance.F_Get_PlayerLevel_BuffVal(1403));//技能效果 增加输出
        }

        Debug.Log($"<<{name}>>被攻击<<{attackInfo.atk_生命}>>");


        _Data._Mono组件._Rb2D.drag = _Data._StartDrag;

        _BeAttack_Pos = attackInfo.atk_Pos;
        _BeAttack_击退力度 = attackInfo.atk_击退力度;

        if (_Cor_受击变色 is not null)
            StopCoroutine(_Cor_受击变色);
        _Cor_受击变色 = StartCoroutine(Cor_受击变色());

        if (_攻击架势)
        {
            // In stance, a 20 damage hit removes 10 health.
            _Data._Curr生命 -= attackInfo.atk_生命 * 0.5f;
        }
        else
        {
            _Data._Curr生命 -= attackInfo.atk_生命;
        }

        _Data.F_设置UI血量(_Data._Curr生命, _Data._MaxHP);

        if (_Data._Curr生命 <= 0)
        {
            GameManager.Instance.F_获得经验(_Data._击杀经验值);

            ChangeState(EnemyStateName_Type.死亡);
            return;
        }


        //攻击架势时不会被僵直
        _Data._Curr僵直数值 += attackInfo.atk_僵直;


        if (!_攻击架势 && _Data._Curr僵直数值 >= _Data._Max僵直数值)
        {
            _Data._Curr僵直数值 = 0;
            _Data._Max僵直数值 += _Data._僵直数值增长;

            ChangeState(EnemyStateName_Type.受击);
        }
        else
        {
            // A hit that does not stagger, including every hit taken in stance, still knocks the
            // boss back.
            _Data._Mono组件._Rb2D.velocity = 0.8f * _BeAttack_击退力度 * new Vector2(transform.position.x > _BeAttack_Pos.x ? 1 : -1, 0f);
        }

    }


    public override void F_定身(float 时间)
    {
        // While the phase flag is set, freeze requests are dropped.
        if (_转阶段) return;
        base.F_定身(时间);
    }



}
#endregion

/*
 * A boss whose attack state is its own EnemyState_碧臂螂_攻击. It starts on the first move list with
 * the animator float 阶段2 at 0. While _转阶段中 is true, it ignores both freezes and hits, since both
 * overrides return before reaching the base. F_MonoAni_生成_飞轮 throws a flying wheel from _Tsf_飞轮
 * toward the chase target.
 */
using System.Collections.Generic;
using UnityEngine;

public class EnemyAI_碧臂螂 : EnemyAI_Boss
{
    public override Enum_对话 _对话类型_见面 => Enum_对话.臂螳螂_战斗前对话;
    public override Enum_对话 _对话类型_死亡 => Enum_对话.臂螳螂_战斗后对话;
    public List<string> _List_招式名字_1;
    public List<string> _List_招式名字_2;
    public bool _转阶段中;
    public override void F_添加状态()
    {
        _FSM.AddState(EnemyStateName_Type.站立, new EnemyState_Boss_站立().Init(_Data));
        _FSM.AddState(EnemyStateName_Type.受击, new EnemyState_Boss_受击().Init(_Data));
        _FSM.AddState(EnemyStateName_Type.死亡, new EnemyState_Boss_死亡().Init(_Data));
        _FSM.AddState(EnemyStateName_Type.追击, new EnemyState_Boss_追击().Init(_Data));
        _FSM.AddState(EnemyStateName_Type.攻击, new EnemyState_碧臂螂_攻击().Init(_Data));
        _转阶段中 = false;
        _Data._Mono组件._Ani.SetFloat("阶段2", 0f);
        _Data._Mono组件._Enemy出招控制器._List_招式名字 = _List_招式名字_1;
    }



    protected override void OnDestroy()
    {
        base.OnDestroy();
    }
    public override void F_定身(float 时间)
    {
        if (_转阶段中)
        {
            return;
        }
        base.F_定身(时间);
    }
    public override void BeAttack(AttackInfo attackInfo)
    {
        if (_转阶段中)
        {
            return;
        }
        base.BeAttack(attackInfo);
    }

    public void F_MonoAni_生成_飞轮()
    {
        // Direction and distance are both measured from _Tsf_飞轮, not from the boss's own position.
        F_生成飞轮(_Tsf_飞轮.position, ((Vector2)(_Data._Pos_追击目标位置 - _Tsf_飞轮.position)).normalized, Vector2.Distance(_Data._Pos_追击目标位置, _Tsf_飞轮.position));
    }
    public void F_生成飞轮(Vector2 pos, Vector2 dir, float 距离)
    {
        var 飞轮 = GameObject.Instantiate<Enemy_火焰山土地_散射墨弹>(_飞轮_Prefab, pos, Quaternion.identity);
        DataInfo_Enemy招式数值 一次 = BELTELIO.BELTELIO_MonoSingleton<MyDataManager>.Instance._SOData_Enemy.F_招式数值(25008);
        // Damage is _Atk times the coefficient of move 25008, and 0 is passed as the second
        // argument.
        飞轮.F_设置伤害(_Data._Atk * 一次._伤害系数, 0f, 一次._击退力度);
        飞轮.F_Init_生成(dir, 距离);
        飞轮.F_发射_结束后销毁(DG.Tweening.Ease.InCubic, null);
    }
    public Transform _Tsf_飞轮;
    public Enemy_火焰山土地_散射墨弹 _飞轮_Prefab;
}

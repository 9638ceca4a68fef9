/*
 * A boss AI that registers the shared Boss states for standing, hit, death and chase (chase built
 * with 10) plus its own attack state. It also unparents _地刺 so that object no longer follows this
 * transform, which is why OnDestroy destroys it separately.
 */
using BELTELIO;
using UnityEngine;

public class EnemyAI_夜叉王 : EnemyAI_Boss
{
    public bool _开启固定出招;
    public int  _固定出招序号 = 1;

    public EnemyAI_夜叉王_地刺 _地刺;

    public C_弹道   _C_弹道_法球_Prefab;
    public Transform _Tsf_法球;

    public override Enum_对话 _对话类型_死亡 => Enum_对话.红孩儿战后;

    public override void F_添加状态()
    {
        _FSM.AddState(EnemyStateName_Type.站立, new EnemyState_Boss_站立().Init(_Data));
        _FSM.AddState(EnemyStateName_Type.受击, new EnemyState_Boss_受击().Init(_Data));
        _FSM.AddState(EnemyStateName_Type.死亡, new EnemyState_Boss_死亡().Init(_Data));
        _FSM.AddState(EnemyStateName_Type.追击, new EnemyState_Boss_追击(10).Init(_Data));
        _FSM.AddState(EnemyStateName_Type.攻击, new EnemyState_夜叉王_攻击().Init(_Data));

        _地刺.transform.parent = null;
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        if (_地刺 != null) Destroy(_地刺.gameObject);
    }
}

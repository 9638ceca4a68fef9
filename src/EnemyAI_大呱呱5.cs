/*
 * Sets up a boss AI by registering five state-machine states. The public fields below are
 * inspector-assigned data that the code here does not read.
 */
using DG.Tweening;
using UnityEngine;

public class EnemyAI_大呱呱5 : EnemyAI_Boss
{
    public Transform[] _List_Tsf_火;
    public Transform _Tsf_发射点;
    public Enemy_急如火_地上火焰 _C_地上火焰;
    public Enemy_火焰山_天降火球特效 _火焰弹_Prefab;
    public C_攻击判断 _火焰弹爆炸伤害_Prefab;

    public AnimationCurve _Ani_运动曲线;
    public AnimationCurve _Ani_运动曲线_高位;
    public Vector2 _发射间隔 = new Vector2(3, 5);
    public Vector2Int _发射数量 = new Vector2Int(4, 6);
    public float _定位半径 = 5;

    public override void F_添加状态()
    {
        // Each state is bound to _Data by Init and stored in _FSM under its key; only the attack
        // state is specific to 大呱呱5.
        _FSM.AddState(EnemyStateName_Type.站立, new EnemyState_Boss_站立().Init(_Data));
        _FSM.AddState(EnemyStateName_Type.受击, new EnemyState_Boss_受击().Init(_Data));
        _FSM.AddState(EnemyStateName_Type.死亡, new EnemyState_Boss_死亡().Init(_Data));
        _FSM.AddState(EnemyStateName_Type.追击, new EnemyState_大呱呱_追击().Init(_Data));
        _FSM.AddState(EnemyStateName_Type.攻击, new EnemyState_大呱呱5_攻击().Init(_Data));
    }
}

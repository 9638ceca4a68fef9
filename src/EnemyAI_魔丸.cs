/*
 * Registers five FSM states for this boss, including a 追击 state built with 10. Three setters pair
 * _Ani_在空中 with a layer: 15 in the air, 14 for the dash (flag left true) and 6 on the ground.
 */
using DG.Tweening;
using UnityEngine;

public class EnemyAI_魔丸 : EnemyAI_Boss
{
    public bool _开启固定出招;
    public bool _Ani_在空中;
    public int _固定出招序号 = 1;
    public Enemy_火焰山土地_散射墨弹 _风弹_Prefab;
    public C_攻击判断 _C_风弹扬尘_Prefab;
    public GameObject _电圈_Prefab;

    public Transform _Tsf_风弹;

    public override void F_添加状态()
    {
        _FSM.AddState(EnemyStateName_Type.站立, new EnemyState_魔丸_站立().Init(_Data));
        _FSM.AddState(EnemyStateName_Type.受击, new EnemyState_Boss_受击().Init(_Data));
        _FSM.AddState(EnemyStateName_Type.死亡, new EnemyState_Boss_死亡().Init(_Data));
        _FSM.AddState(EnemyStateName_Type.追击, new EnemyState_魔丸_追击(10).Init(_Data));
        _FSM.AddState(EnemyStateName_Type.攻击, new EnemyState_魔丸_攻击().Init(_Data));
        // The flag starts true, but the layer is left unchanged until one of the setters runs.
        _Ani_在空中 = true;
    }
    public void F_Ani_设置在空中()
    {
        _Ani_在空中 = true;
        gameObject.layer = 15;
    }
    public void F_Ani_设置不在空中_在冲刺()
    {
        _Ani_在空中 = true;
        gameObject.layer = 14;
    }
    public void F_Ani_设置不在空中()
    {
        _Ani_在空中 = false;
        gameObject.layer = 6;
    }
}

/*
 * A boss AI that registers the shared Boss states plus its own attack state and exposes two flags
 * that the attack state drives. While _空中 is true the object sits on layer 3 and BeAttack ignores
 * every hit; otherwise it is on layer 6. While _冲刺中 is true, both collision overrides return at
 * once, so contact neither restores the starting drag nor stops the body against the Player.
 */
using BELTELIO;
using UnityEngine;

public class EnemyAI_黑手道人 : EnemyAI_Boss
{
    public C_飞刀    _C_飞刀_Prefab;
    public Transform _Tsf_飞刀;

    public override Enum_对话 _对话类型_见面 => Enum_对话.黑手道人前置对话;

    public override void F_添加状态()
    {
        _FSM.AddState(EnemyStateName_Type.站立, new EnemyState_Boss_站立().Init(_Data));
        _FSM.AddState(EnemyStateName_Type.受击, new EnemyState_Boss_受击().Init(_Data));
        _FSM.AddState(EnemyStateName_Type.死亡, new EnemyState_Boss_死亡().Init(_Data));
        _FSM.AddState(EnemyStateName_Type.追击, new EnemyState_Boss_追击().Init(_Data));
        _FSM.AddState(EnemyStateName_Type.攻击, new EnemyState_黑手道人_攻击().Init(_Data));
        // Assigning through the property also puts the object on layer 6 when the states are
        // added.
        _冲刺中 = false;
        _空中 = false;
    }

    /// <summary>空中时切换到层3，落地时切回层6</summary>
    private bool _m空中;
    public bool _空中
    {
        get => _m空中;
        set
        {
            _m空中 = value;
            // Layer is switched on every set, even when the value does not change.
            if (_m空中) gameObject.layer = 3;
            else        gameObject.layer = 6;
        }
    }

    /// <summary>空中时无法受击</summary>
    public override void BeAttack(AttackInfo attackInfo)
    {
        if (_空中) return;
        base.BeAttack(attackInfo);
    }

    public bool _开启固定出招;
    public int  _固定出招序号 = 1;

    [HideInInspector] public bool _冲刺中;

    protected override void OnCollisionEnter2D(Collision2D collision)
    {
        if (_冲刺中) return;   // 冲刺中不恢复阻力
        _Data._Mono组件._Rb2D.drag = _Data._StartDrag;
    }

    protected override void OnCollisionStay2D(Collision2D collision)
    {
        if (_冲刺中) return;   // 冲刺中不停止
        if (collision.transform.CompareTag("Player"))
        {
            // Contact with a Player-tagged object zeroes velocity every physics step it lasts.
            _Data._Mono组件._Rb2D.velocity = Vector2.zero;
        }
        _Data._Mono组件._Rb2D.drag = _Data._StartDrag;
    }
}

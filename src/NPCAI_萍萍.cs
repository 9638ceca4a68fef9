/*
 * A companion whose fireball skill state is registered under the 飞升 key. Update counts _火球术Timer
 * down while it is positive before the base update runs, and player respawn sets it to 3 s instead
 * of the initial 5.
 */
using BELTELIO;
using UnityEngine;

    public class NPCAI_萍萍 : NPCAI_同伴
{
    // 技能1
    [HideInInspector]
    public float _火球术Timer = 5f;
    public C_Test_火球_萍萍 _C_火球;
    [HideInInspector]
    public Transform _Tsf_目标;

    protected override void F_添加状态()
    {
        _FSM.AddState(EnemyStateName_Type.站立, new NPCState_萍萍_站立和跟随().Init(this));
        _FSM.AddState(EnemyStateName_Type.受击, new NPCState_同伴_受击().Init(this));
        _FSM.AddState(EnemyStateName_Type.飞升, new NPCState_萍萍_火球().Init(this));
        _FSM.AddState(EnemyStateName_Type.死亡, new NPCState_同伴_死亡().Init(this));
    }

    public override void F_EventArgs_Player重生(BELTELIO_EventArgs args)
    {
        base.F_EventArgs_Player重生(args);
        _火球术Timer = 3f;
    }

    protected override void Update()
    {
        if (_火球术Timer > 0)
        {
            _火球术Timer -= Time.deltaTime;
        }
        base.Update();
    }
}

/*
 * Sets up 沙二郎 as half of a pair. Init spawns a mirrored 沙国王 beside it and listens for that boss's
 * death, which shortens 沙二郎's stand and chase times. 沙二郎's own death fires EventArgs_沙二郎死亡 and
 * drops that listener, and destroying 沙二郎 also destroys the spawned 沙国王.
 */
using DG.Tweening;
using BELTELIO;
using UnityEngine;

public class EnemyAI_沙二郎 : EnemyAI_Boss
{
    public EnemyAI_沙国王 _EnemyAI_沙国王Prefab;
    GameObject bossGO;
    public override Enum_对话 _对话类型_见面 => Enum_对话.沙国王前置对话;
    public override void F_添加状态()
    {
        _FSM.AddState(EnemyStateName_Type.站立, new EnemyState_Boss_站立().Init(_Data));
        _FSM.AddState(EnemyStateName_Type.受击, new EnemyState_Boss_受击().Init(_Data));
        _FSM.AddState(EnemyStateName_Type.死亡, new EnemyState_Boss_死亡().Init(_Data));
        _FSM.AddState(EnemyStateName_Type.追击, new EnemyState_Boss_追击().Init(_Data));
        _FSM.AddState(EnemyStateName_Type.攻击, new EnemyState_沙二郎_攻击().Init(_Data));
    }
    public override void Init()
    {
        base.Init();
        // The partner appears 4 units right and 0.5 up, and the x scale of -1 mirrors it
        // horizontally.
        EnemyAI_沙国王 沙国王 = Object.Instantiate(_EnemyAI_沙国王Prefab, transform.position + new Vector3(4, 0.5f, 0), Quaternion.identity);
        沙国王.transform.localScale = new Vector3(-1, 1, 1);
        沙国王._Boss死亡 += F_沙国王死亡;
        bossGO = 沙国王.gameObject;

        _Boss死亡 += EventArgs_沙二郎死亡.Trigger;
        _Boss死亡 += () => { 沙国王._Boss死亡 -= F_沙国王死亡; };
    }

    void F_沙国王死亡()
    {
        _Data._站立时间_x = 0.3f;
        _Data._站立时间_y = 0.5f;
        _Data._追击时间_x = 0.4f;
        _Data._追击时间_y = 0.8f;

        // New timing ranges only matter once each state recomputes its attack desire, so both
        // states are told to recompute. The casts assume the state types registered in F_添加状态.
        if (_FSM.states.TryGetValue(EnemyStateName_Type.站立, out EnemyState_Base enemyState_Base))
        {
            ((EnemyState_Boss_站立)enemyState_Base).F_计算攻击欲望();
        }
        if (_FSM.states.TryGetValue(EnemyStateName_Type.追击, out EnemyState_Base enemyState_Base2))
        {
            ((EnemyState_Boss_追击)enemyState_Base2).F_计算攻击欲望();
        }
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        if (bossGO != null)
        {
            Destroy(bossGO);
            bossGO = null;
        }

    }
}

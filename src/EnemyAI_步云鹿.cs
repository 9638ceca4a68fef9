/*
 * Registers its own 站立 state, which can cut into a back-kick, plus the shared boss states with a
 * chase speed of 10. F_招式_召唤龙卷风 places a tornado at a random nearby point, stopped short by a
 * raycast. F_招式_发射弓箭 fires a projectile that spawns a short-lived tornado where it hits.
 * F_招式_生成重踏特效 spawns the stomp effect at _Tsf_重踏.
 */
using UnityEngine;

public class EnemyAI_步云鹿 : EnemyAI_Boss
{
    public EnemyAI_黄风带圣_龙卷风 _龙卷风;
    public Transform _Tsf_冰弹;
    public C_弹道 _C_弹道_冰弹;
    public Transform _Tsf_重踏;
    public GameObject _GO_重踏;
    public C_AI_范围检测 _视野范围_后蹬;
    public override float _受击僵直时长 => 2.2f;
    public override Enum_对话 _对话类型_见面 => Enum_对话.步云鹿boss战开幕;
    public override Enum_对话 _对话类型_死亡 => Enum_对话.步云鹿boss战结束;
    public override void F_添加状态()
    {
        _FSM.AddState(EnemyStateName_Type.站立, new EnemyState_步云鹿_站立().Init(_Data));
        _FSM.AddState(EnemyStateName_Type.受击, new EnemyState_Boss_受击().Init(_Data));
        _FSM.AddState(EnemyStateName_Type.死亡, new EnemyState_Boss_死亡().Init(_Data));
        _FSM.AddState(EnemyStateName_Type.追击, new EnemyState_Boss_追击(10f).Init(_Data));
        _FSM.AddState(EnemyStateName_Type.攻击, new EnemyState_Boss_攻击().Init(_Data));
    }

    public void F_招式_召唤龙卷风()
    {
        DataInfo_Enemy招式数值 一次 = BELTELIO.BELTELIO_MonoSingleton<MyDataManager>.Instance._SOData_Enemy.F_招式数值(27006);
        _Data._Mono组件._C_攻击判断._伤害 = _Data._Atk * 一次._伤害系数;
        _Data._Mono组件._C_攻击判断._击退力度 = 一次._击退力度;
        var gen_pos = (Vector2)transform.position;
        // The direction is random inside the unit disc with its vertical part halved, so spawns
        // spread wider horizontally than vertically.
        var dir = Random.insideUnitCircle;
        dir.y *= 0.5f;
        float dis = Random.Range(5f, 17f);
        // The raycast only tests layer 11. On a hit, the tornado spawns at the hit point;
        // otherwise it spawns at dir * dis from the boss.
        var hit = Physics2D.Raycast(gen_pos, dir, dis, 1 << 11);
        if (hit)
        {
            gen_pos = hit.point;
        }
        else
        {
            gen_pos += dir * dis;
        }
        var gen = GameObject.Instantiate<EnemyAI_黄风带圣_龙卷风>(_龙卷风, gen_pos, Quaternion.identity);
        gen.F_Init(_Data._Mono组件._C_攻击判断._伤害);
    }

    public void F_招式_发射弓箭()
    {
        BELTELIO.BELTELIO_MonoSingleton<AudioManager>.Instance.F_Play_SFX_弓狼射箭();
        var 弹道 = GameObject.Instantiate(_C_弹道_冰弹, _Tsf_冰弹.position, Quaternion.identity);
        // The projectile takes the current attack direction and whatever damage was last written
        // into C_攻击判断.
        弹道.F_Init(_Data._Mono组件._EnemyAni招式._攻击方向, _Data._Mono组件._C_攻击判断._伤害);

        // 命中回调
        弹道._攻击命中回调 += () =>
        {
            // The lambda reads _伤害 when the hit happens, not when the projectile was fired. The
            // tornado gets shortened lifetimes of 0.8 and 1.3.
            var gen = GameObject.Instantiate<EnemyAI_黄风带圣_龙卷风>(_龙卷风, 弹道.transform.position, Quaternion.identity);
            gen._生命时间1 = 0.8f;
            gen._生命时间2 = 1.3f;
            gen.F_Init(_Data._Mono组件._C_攻击判断._伤害);
        };
    }
    public void F_招式_生成重踏特效()
    {
        var gen = GameObject.Instantiate(_GO_重踏, _Tsf_重踏.position, Quaternion.identity);
    }
}

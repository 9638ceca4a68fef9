/*
 * A boss enemy that registers its five state-machine states, filters incoming hits by which side
 * they come from, and spawns a rock projectile or lightning strikes when its moves call in.
 * BeAttack removes stagger while the ignore flag is set or while already in the hit state. It
 * forces a huge stagger value for strong-break attacks. Otherwise it blocks hits from the side the
 * boss faces with a clang and a screen shake, and passes only rear hits to the base handler. Both
 * lightning spawners read move 26005 from the enemy table on every call and scale its damage
 * coefficient by the current attack value.
 */
using DG.Tweening;
using BELTELIO;
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.Rendering.Universal;

public class EnemyAI_金甲犀 : EnemyAI_Boss
{
    public override Enum_对话 _对话类型_见面 => Enum_对话.金甲犀boss战开幕;
    public override Enum_对话 _对话类型_死亡 => Enum_对话.金甲犀boss战结束;

    private bool _无视僵直;

    public override float _受击僵直时长 => 3.8f;

    public Transform _Tsf_石头;
    public C_弹道 _C_弹道_石头;

    public Transform _Tsf_落雷;
    public C_攻击判断 _C_大落雷_Prefab;

    public override void F_添加状态()
    {
        _FSM.AddState(EnemyStateName_Type.站立, new EnemyState_Boss_站立().Init(_Data));
        _FSM.AddState(EnemyStateName_Type.受击, new EnemyState_金甲犀_受击().Init(_Data));
        _FSM.AddState(EnemyStateName_Type.死亡, new EnemyState_Boss_死亡().Init(_Data));
        _FSM.AddState(EnemyStateName_Type.追击, new EnemyState_Boss_追击(7f).Init(_Data));
        _FSM.AddState(EnemyStateName_Type.攻击, new EnemyState_Boss_攻击().Init(_Data));
    }

    /// <summary>
    /// Only the value 1 turns the flag on; any other int turns it off.
    /// </summary>
    public void F_招式_设置无视僵直(int 是无视)
    {
        _无视僵直 = 是无视 == 1;
    }

    public override void BeAttack(AttackInfo attackInfo)
    {
        //无视僵直 或 受击状态中
        if (_无视僵直 || _FSM.currStateName == EnemyStateName_Type.受击)
        {
            // Only the stagger is cleared here; the hit still goes through the base handler for
            // everything else.
            attackInfo.atk_僵直 = 0;
            base.BeAttack(attackInfo);
            return;
        }

        //装备了怪物召唤之杖,下一次攻击一定僵直
        if (attackInfo.atk_强破坏力)
        {
            attackInfo.atk_僵直 = 9999;
            base.BeAttack(attackInfo);
            return;
        }

        // Facing right means a positive x scale, and the attacker counts as on the right when its
        // x is greater than the boss's x. Example: scale x 1, boss at x 0, attacker at x 2 gives 0
        // - 2 < 0, so both are true and the hit is blocked.
        bool 我是朝右的 = transform.localScale.x > 0;
        bool 怪物在我的右侧 = (transform.position.x - attackInfo.atk_Pos.x) < 0;
        // Stagger is cleared before the facing check, so a rear hit that reaches the base handler
        // also carries no stagger.
        attackInfo.atk_僵直 = 0;

        if (怪物在我的右侧 == 我是朝右的)
        {
            //>>卡反被弹反受伤
            BELTELIO_MonoSingleton<AudioManager>.Instance.F_Play_SFX_打铁_1();
            BELTELIO_MonoSingleton<CameraController>.Instance.F_屏幕震动(0.25f, 0.15f, 12, true);
            return;
        }

        base.BeAttack(attackInfo);
    }

    public void F_招式_发射弓箭()
    {
        BELTELIO_MonoSingleton<AudioManager>.Instance.F_Play_SFX_弓狼射箭();
        var a = Instantiate(_C_弹道_石头, _Tsf_石头.position, Quaternion.identity);
        // The direction comes from the current move's attack direction, and the damage from the
        // main hitbox's damage value.
        a.F_Init(_Data._Mono组件._EnemyAni招式._攻击方向, _Data._Mono组件._C_攻击判断._伤害);
    }

    //目标脚底位置生成大落雷
    public void F_招式_生成大落雷()
    {
        var a = Instantiate(_C_大落雷_Prefab, _Tsf_落雷.position, Quaternion.identity);
        var b = BELTELIO_MonoSingleton<MyDataManager>.Instance._SOData_Enemy.F_招式数值(26005);
        a._伤害 = b._伤害系数 * _Data._Atk;
        a._击退力度 = b._击退力度;

        BELTELIO_MonoSingleton<AudioManager>.Instance.F_Play_SFX_大落雷();
    }

    public void F_招式_长角大落雷()
    {
        StartCoroutine(Cor_招式_长角大落雷());
    }

    private void F_生成大落雷(Vector2 pos)
    {
        var a = Instantiate(_C_大落雷_Prefab, pos, Quaternion.identity);
        var b = BELTELIO_MonoSingleton<MyDataManager>.Instance._SOData_Enemy.F_招式数值(26005);
        a._伤害 = b._伤害系数 * _Data._Atk;
        a._击退力度 = b._击退力度;

        BELTELIO_MonoSingleton<AudioManager>.Instance.F_Play_SFX_大落雷();
    }

    public IEnumerator Cor_招式_长角大落雷()
    {
        // The integer Random.Range excludes its max, so this yields 3 or 4 strikes.
        int 生成数量 = UnityEngine.Random.Range(3, 5);
        for (int i = 0; i < 生成数量; i++)
        {
            var 偏移 = Vector2.zero;
            // The second strike (index 1) lands exactly on the target. The others get a random
            // unit-circle offset with y halved, scaled by an int from 3 to 8. Example: (0.5, 0.4)
            // becomes (0.5, 0.2), and times 6 gives (3, 1.2).
            if (i != 1)
            {
                偏移 = UnityEngine.Random.insideUnitCircle;
                偏移.y *= 0.5f;
                偏移 *= UnityEngine.Random.Range(3, 9);
            }

            F_生成大落雷((Vector2)_Data._Pos_追击目标位置 + 偏移);
            // At 0.22 s apart, four strikes span 0.66 s after the first.
            yield return new WaitForSeconds(0.22f);
        }
    }
}

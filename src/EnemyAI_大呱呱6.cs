/*
 * Drives a two-phase boss that owns a separate floor object for the 掀地板 move. In phase two,
 * ordinary hits are blocked until a strong-break hit drops it back to phase one. The phase flag is
 * also copied into the animator. The floor is initialised and unparented when states are
 * registered, so it has to be destroyed along with the boss.
 */
using DG.Tweening;
using UnityEngine;
using Random = UnityEngine.Random;

public class EnemyAI_大呱呱6 : EnemyAI_Boss
{
    public EnemyAI_大呱呱6_地板 _EnemyAI_大呱呱6_地板;

    public bool _是二阶段;

    public override void F_添加状态()
    {
        _FSM.AddState(EnemyStateName_Type.站立, new EnemyState_Boss_站立().Init(_Data));
        _FSM.AddState(EnemyStateName_Type.受击, new EnemyState_大呱呱_受击().Init(_Data));
        _FSM.AddState(EnemyStateName_Type.死亡, new EnemyState_Boss_死亡().Init(_Data));
        _FSM.AddState(EnemyStateName_Type.追击, new EnemyState_大呱呱_追击().Init(_Data));
        _FSM.AddState(EnemyStateName_Type.攻击, new EnemyState_大呱呱6_攻击().Init(_Data));

        // Starting in phase one makes the animator float match _是二阶段 from the outset.
        F_设置阶段(false);

        _EnemyAI_大呱呱6_地板.Init();
        // Once unparented, the floor stays where it was placed instead of moving or flipping with
        // the boss, which is why OnDestroy removes it explicitly.
        _EnemyAI_大呱呱6_地板.transform.parent = null;
    }
    protected override void OnDestroy()
    {
        base.OnDestroy();
        if (_EnemyAI_大呱呱6_地板 != null)
        {
            Destroy(_EnemyAI_大呱呱6_地板.gameObject);
        }
    }

    #region 对外接口

    public void F_设置阶段(bool 是二阶段)
    {
        _是二阶段 = 是二阶段;
        _Data._Mono组件._Ani.SetFloat("阶段2", 是二阶段 ? 1 : 0);
    }

    public override void BeAttack(AttackInfo attackInfo)
    {
        //金身模式
        if (_是二阶段)
        {
            //打印一下
            Debug.LogError($"{name}>>金身 被攻击,atk_强破坏力>>{attackInfo.atk_强破坏力},");
            // The huge 僵直 value and the phase reset are both applied before base.BeAttack runs, so
            // the base handling sees them.
            if (attackInfo.atk_强破坏力)
            {
                attackInfo.atk_僵直 = 9999;
                F_设置阶段(false);
                base.BeAttack(attackInfo);
                return;
            }
            // A hit with stun but no strong break only gives a clang and a camera shake. Any other
            // hit in phase two falls through and has no effect.
            if (attackInfo.atk_有僵直)
            {
                AudioManager.Instance.F_Play_SFX_打铁_1();
                CameraController.Instance.F_屏幕震动(0.25f, 0.15f, 12, true);
                return;
            }
        }
        else
        {
            base.BeAttack(attackInfo);
        }
    }
    #endregion
    #region 招式部分

    public void F_招式_大呱呱6_掀地板_准备()
    {
        // A left-facing boss gives the floor x scale -1, which mirrors the spike layout to match
        // the boss's facing.
        _EnemyAI_大呱呱6_地板.transform.localScale = new Vector3(transform.localScale.x < 0 ? -1 : 1, 1, 1);
        _EnemyAI_大呱呱6_地板.transform.position = transform.position;
        _EnemyAI_大呱呱6_地板.F_掀地板_准备();
        //伤害
        _EnemyAI_大呱呱6_地板.F_设置伤害(MyDataManager.Instance._SOData_Enemy.F_招式数值(5103)._伤害系数 * _Data._Atk);

    }
    public void F_招式_大呱呱6_掀地板()
    {
        // Only the 准备 step positions the floor and sets its damage, so this step should follow it.
        _EnemyAI_大呱呱6_地板.F_地刺出现_1();
    }

    #endregion
}

/*
 * Works like the lightning subclass but with ice: F_攻击 chooses a special move 40% of the time,
 * split 40/60 between Cor_追踪冰锥 and Cor_落冰, and otherwise uses the inherited 出招逻辑. Both ice moves
 * take damage, knockback and counts from records 5102 and 5103 and spawn prefabs held by
 * EnemyAI_大呱呱3.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Random = UnityEngine.Random;

public class EnemyState_大呱呱3_攻击 : EnemyState_大呱呱1_攻击
{
    //1-口吐闪电
    //2-追踪闪电
    //3-落雷
    private DataInfo_Enemy招式数值 口吐闪电;
    private DataInfo_Enemy招式数值 追踪闪电;
    private DataInfo_Enemy招式数值 落雷;
    private EnemyAI_大呱呱3 _Mono_大呱呱3;
    public override EnemyState_Base Init(Enemy_StateData_Base data)
    {
        base.Init(data);
        口吐闪电 = MyDataManager.Instance._SOData_Enemy.F_招式数值(5101);
        追踪闪电 = MyDataManager.Instance._SOData_Enemy.F_招式数值(5102);
        落雷 = MyDataManager.Instance._SOData_Enemy.F_招式数值(5103);
        // The cast requires data._Mono to be an EnemyAI_大呱呱3.
        _Mono_大呱呱3 = ((EnemyAI_大呱呱3)data._Mono);
        return this;
    }

    protected override void F_攻击()
    {
        if (_Cor_攻击 != null)
        {
            _Data._Mono组件.StopCoroutine(_Cor_攻击);
        }

        Vector2 my = _Mono.transform.position;
        _目标位置 = _Data._Pos_追击目标位置;
        Debug.LogError("角度+" + Vector2.Angle(_Mono.transform.right, _目标位置));

        // Overall odds are 16% 追踪冰锥, 24% 落冰 and 60% inherited logic.
        if (Random.value < 0.4f)
        {
            //少弄点
            if (Random.value < 0.4f)
            {
                _Cor_攻击 = _Mono组件.StartCoroutine(Cor_追踪冰锥());
            }
            else
            {
                _Cor_攻击 = _Mono组件.StartCoroutine(Cor_落冰());
            }
        }
        else
        {
            F_大大呱呱1出招逻辑();
        }
    }

    protected IEnumerator Cor_追踪冰锥()
    {
        _Mono组件._C_攻击判断._伤害 = _Mono._Data._Atk * 追踪闪电._伤害系数;
        _Mono组件._C_攻击判断._击退力度 = 追踪闪电._击退力度;
        _Ani.Play("引导_类型_2");
        F_更新攻击方向();
        Debug.LogError(">>>>Cor_追踪闪电");
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.35f));
        // The count is 追踪闪电._击退力度 truncated to an int. Each icicle aims from _Tsf_嘴巴 at the
        // target's current position, 0.1 s apart. With a count of 5, the waits total 0.35 + 0.5 +
        // 0.25 = 1.1 s.
        int 小闪电数量 = (int)追踪闪电._击退力度;
        for (int i = 0; i < 小闪电数量; i++)
        {
            F_更新攻击方向();
            _目标位置 = _Data._Pos_追击目标位置;
            Vector2 我位置 = _Mono_大呱呱3._Tsf_嘴巴.position;
            _攻击方向 = (_目标位置 - 我位置).normalized;
            AudioManager.Instance.F_Play_SFX_呱呱释放电球();
            var 小闪电 = UnityEngine.Object.Instantiate(_Mono_大呱呱3._小冰锥Prefab, _Mono_大呱呱3._Tsf_嘴巴.position, Quaternion.identity);
            小闪电.F_Init(_攻击方向, _Mono组件._C_攻击判断._伤害);
            yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.1f));
        }

        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.25f));
        _Mono.ChangeState(EnemyStateName_Type.站立);
    }

    protected IEnumerator Cor_落冰()
    {
        _Mono组件._C_攻击判断._伤害 = _Mono._Data._Atk * 落雷._伤害系数;
        _Mono组件._C_攻击判断._击退力度 = 落雷._击退力度;
        _Ani.Play("引导_类型_1");
        F_更新攻击方向();
        Debug.LogError(">>>>Cor_落雷");

        // The count is 落雷._击退力度 truncated to an int. Pieces land at offsets of -18 to 17 and -9 to
        // 8 around the boss, 0.06 s apart, with sound on odd indices. Each piece copies the damage
        // current at spawn.
        int 落雷数量 = (int)落雷._击退力度;
        for (int i = 0; i < 落雷数量; i++)
        {
            if ((i & 1) == 1)
            {
                AudioManager.Instance.F_Play_SFX_呱呱电流();
            }

            Vector2 位置 = (Vector2)_Mono组件.transform.position + new Vector2(Random.Range(-18, 18), Random.Range(-9, 9));
            var 落雷 = UnityEngine.Object.Instantiate(_Mono_大呱呱3._落冰Prefab, 位置, Quaternion.identity);

            落雷._伤害 = _Mono组件._C_攻击判断._伤害;

            yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.06f));
        }

        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.35f));
        _Mono.ChangeState(EnemyStateName_Type.站立);
    }
}

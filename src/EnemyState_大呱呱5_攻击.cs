/*
 * Attack state for 大呱呱5, built on the 大呱呱1 attack with one move record, 19001. Each attack stops
 * any running attack coroutine and snapshots the target. There is a 60% chance of the parent's
 * move logic, 14% (0.4 × 0.35) for the overridden 肉蛋葱鸡 dash and 26% for the fireball spread. Both
 * moves leave ground fires dealing a third of the spread damage and end in 站立.
 */
using System.Collections;
using UnityEngine;
using BELTELIO;

/// <summary>
/// 大呱呱5_状态_攻击
/// </summary>
public class EnemyState_大呱呱5_攻击 : EnemyState_大呱呱1_攻击
{
    private DataInfo_Enemy招式数值 炎弹散射;


    EnemyAI_大呱呱5 _Mono_大呱呱5;


    public override EnemyState_Base Init(Enemy_StateData_Base data)
    {
        base.Init(data);
  

        _Mono_大呱呱5 = (EnemyAI_大呱呱5)data._Mono;
        炎弹散射 = BELTELIO_MonoSingleton<MyDataManager>.Instance._SOData_Enemy.F_招式数值(19001);
        return this;
    }

    protected override void F_攻击()
    {
        if (_Cor_攻击 != null)
        {
            _Data._Mono组件.StopCoroutine(_Cor_攻击);
        }
        Vector2 sys = _Mono.transform.position;
        _目标位置 = _Data._Pos_追击目标位置;

        if (Random.value < 0.4f)
        {
            if (Random.value < 0.35f)
            {
                _Cor_攻击 = _Mono组件.StartCoroutine(Cor_肉蛋葱鸡());
            }
            else
            {
                _Cor_攻击 = _Mono组件.StartCoroutine(Cor_炎弹散射());
            }
        }
        else
        {
            F_大大呱呱1出招逻辑();
        }

    }

    void F_生成火焰()
    {
        // The fire spawns at a random point from _List_Tsf_火, which must be non-empty.
        GameObject.Instantiate(_Mono_大呱呱5._C_地上火焰,
           _Mono_大呱呱5._List_Tsf_火[Random.Range(0, _Mono_大呱呱5._List_Tsf_火.Length)].position,
           Quaternion.identity)._C_攻击判断._伤害 = _Mono._Data._Atk * 炎弹散射._伤害系数 /3;
    }
    void F_生成火焰(Vector2 pos)
    {
        GameObject.Instantiate(_Mono_大呱呱5._C_地上火焰,
           pos,
           Quaternion.identity)._C_攻击判断._伤害 = _Mono._Data._Atk * 炎弹散射._伤害系数 / 3;
    }
    /// <summary>
    /// 出招逻辑_肉蛋葱鸡
    /// </summary>
    /// <returns></returns>
    protected override IEnumerator Cor_肉蛋葱鸡()
    {
        // Damage uses the 肉蛋葱鸡 coefficient, but knockback comes from the 后蹬腿 record.
        _Mono组件._C_攻击判断._伤害 = _Mono._Data._Atk * 肉蛋葱鸡._伤害系数;
        _Mono组件._C_攻击判断._击退力度 = 后蹬腿._击退力度;
        _Ani.Play("肉蛋葱鸡_0");
        F_更新攻击方向();
        // The wind-up lasts a random 0.6 to 1 s, and the dash then re-aims.
        var time = Random.Range(0.6f, 1f);
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(time));
        // Drag is set to 2 during the speed-55 dash, which leaves four fires 0.08 s apart. Drag is
        // restored only after the loop.
        _Rb2D.drag = 2;
        _Ani.Play("肉蛋葱鸡_1");
        F_更新攻击方向();
        _Rb2D.velocity = _攻击方向 * 55;

        for (int i = 0; i < 4; i++)
        {
            F_生成火焰();
            yield return _Data._Mono组件.StartCoroutine(
                     Cor_用于子类延迟等待(0.08f));
        }
        _Rb2D.drag = _Data._StartDrag;
        _Mono.ChangeState(EnemyStateName_Type.站立);

    }

    /// <summary>
    /// 出招逻辑_炎弹散射
    /// </summary>
    /// <returns></returns>
    protected IEnumerator Cor_炎弹散射()
    {
        _Ani.Play("引导_类型_1");

        _Mono组件._C_攻击判断._伤害 = _Mono._Data._Atk * 炎弹散射._伤害系数;
        _Mono组件._C_攻击判断._击退力度 = 炎弹散射._击退力度;
        _Rb2D.velocity = Vector2.zero;
        _Mono组件._C_攻击判断.gameObject.SetActive(true);

        yield return _Data._Mono组件.StartCoroutine(
             Cor_用于子类延迟等待(0.25f));
        // This uses the int overload, so the upper bound is excluded. For example, (3, 6) gives 3
        // to 5 fireballs.
        int ranCount = Random.Range(_Mono_大呱呱5._发射数量.x, _Mono_大呱呱5._发射数量.y);
        for (int i = 0; i < ranCount; i++)
        {
            var _Pos_追击目标位置 = _Data._Pos_追击目标位置;
            // Scatter radius runs from 0.5 to _定位半径, flattened to 0.6 vertically.
            Vector2 addPos = Random.insideUnitCircle * Random.Range(0.5f,
              _Mono_大呱呱5._定位半径);
            addPos.y *= 0.6f;
            _Pos_追击目标位置 += (Vector3)addPos;
            Vector2 spawnPos = _Mono_大呱呱5._Tsf_发射点.position;
            var 火焰弹 = GameObject.Instantiate(_Mono_大呱呱5._火焰弹_Prefab, _Pos_追击目标位置, Quaternion.identity);
            // This keeps the landing y at least 0.5 from the launcher. With a launcher at y = 2,
            // 2.3 becomes 2.5 and 1.8 becomes 1.5. Only the value passed on changes, and the
            // instance keeps its spawn point.
            if(Mathf.Abs( _Pos_追击目标位置.y- spawnPos.y) <0.5f)
            {
                if(_Pos_追击目标位置.y<spawnPos.y)
                {
                    _Pos_追击目标位置.y = spawnPos.y -0.5f;
                }
                else
                {
                    _Pos_追击目标位置.y = spawnPos.y + 0.5f;
                }
            }

            // The high curve is used for landings at or above the launcher.
            if (_Pos_追击目标位置.y >= spawnPos.y)
            {
                火焰弹.F_Init_生成(_Pos_追击目标位置, spawnPos,
                    _Mono_大呱呱5._Ani_运动曲线_高位);
            }
            else
            {
                火焰弹.F_Init_生成(_Pos_追击目标位置, spawnPos,
                    _Mono_大呱呱5._Ani_运动曲线);
            }
            


            // The lambda captures this iteration's landing point. It reads the judge's damage when
            // it runs, then spawns an explosion and a ground fire.
            火焰弹.F_发射_结束后销毁(() =>
            {
                // Unity's overloaded null check skips a fireball that was already destroyed.
                if (火焰弹 != null && 火焰弹.gameObject != null)
                {
                   var obj= GameObject.Instantiate(_Mono_大呱呱5._火焰弹爆炸伤害_Prefab,
                        _Pos_追击目标位置, Quaternion.identity);
                    obj._伤害 = _Mono组件._C_攻击判断._伤害;
                    obj._击退力度 = _Mono组件._C_攻击判断._击退力度;
                    F_生成火焰(_Pos_追击目标位置);
                }
               
            });
         
            yield return new WaitForSeconds(Random.Range(0.1f, 0.35f));
        }
        yield return _Data._Mono组件.StartCoroutine(
           Cor_用于子类延迟等待(0.4f));
        _Mono.ChangeState(EnemyStateName_Type.站立);


    }
}

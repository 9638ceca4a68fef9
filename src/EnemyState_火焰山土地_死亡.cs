/*
 * Handles the boss's death. It marks the data dead and checks dialogue 5009. It then either shows
 * the victory UI or records the defeat at once, while a coroutine plays knockback, blinking and
 * destruction. When dialogue is pending, the victory callback runs two dialogue parts, and the
 * defeat is recorded and the model hidden only after the first part ends.
 */
using DG.Tweening;
using BELTELIO;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 火焰山土地 死亡
/// </summary>
public class EnemyState_火焰山土地_死亡 : EnemyState_Boss_死亡
{
    private bool _需要对话;

    public override void OnEnter()
    {
        _Data._Is死亡 = true;
        // This is the negated result of the data manager's check for dialogue 5009; true selects
        // the two-part dialogue path.
        _需要对话 = !BELTELIO_MonoSingleton<MyDataManager>.Instance.F_判断对话(5009);

        if (_Mono_Boss._开启Boss死亡UI)
        {
            BELTELIO_MonoSingleton<UIManager>.Instance.F_显示得胜(_Mono组件._EnemyID, () => 
            {
                if (_需要对话)
                {
                    _Ani.Play("倒地");
                    BELTELIO_MonoSingleton<UIManager>.Instance.F_触发对话(Enum_对话.火焰山土地战后_上, () => 
                    {        
                        BELTELIO_MonoSingleton<MyDataManager>.Instance.F_击败Boss((int)_Mono组件._EnemyID);
                        _Mono_Boss.F_Action_Boss死亡();
                        UnityEngine.Object.Instantiate(_Mono组件._烟雾_Prefab, 
                        _Mono组件.transform.position + new Vector3(0,1), Quaternion.identity);
                        _Mono组件._SR_Model.transform.parent.gameObject.SetActive(false);
                        _Mono组件._SR_影子.transform.parent.gameObject.SetActive(false);
                        _需要对话 = false;
                        BELTELIO_MonoSingleton<UIManager>.Instance.F_触发对话(Enum_对话.火焰山土地战后_下, () => 
                        {

                        });
                    });

                    return;
                }          
                // With no pending dialogue, the defeat is recorded as soon as the victory UI
                // callback runs.
                BELTELIO_MonoSingleton<MyDataManager>.Instance.F_击败Boss((int)_Mono组件._EnemyID);
                _Mono_Boss.F_Action_Boss死亡();
            });
        }
        else
        {
            BELTELIO_MonoSingleton<MyDataManager>.Instance.F_击败Boss((int)_Mono组件._EnemyID);
            _Mono_Boss.F_Action_Boss死亡();
        }

        _Mono.StartCoroutine(Cor_死亡());
    }

    protected override IEnumerator Cor_死亡()
    {
        WaitForSeconds t1 = new WaitForSeconds(0.1f);

        // The coroutine starts after the flag is set in OnEnter, so pending dialogue adds one
        // extra 0.1 s wait.
        if (_需要对话)
        {
            yield return t1;
        }

        yield return t1;
        _Mono组件._Co2D_自身碰撞器.enabled = false;

        _Mono_Boss.F_删除血条();
        // The boss is pushed horizontally at speed 10 away from the last hit position, then turned
        // to face that position.
        _Rb2D.velocity = 10 * new Vector2(_Mono.transform.position.x - _Mono._BeAttack_Pos.x, 0).normalized;
        _Mono.transform.localScale = new Vector3(_Mono._BeAttack_Pos.x > _Mono.transform.position.x ? 1 : -1, 1, 1);
        _Ani.Play("倒地");
        yield return t1;
        _Mono_Boss.F_Action_Boss死亡_消失后();

        // Three off/on cycles of 0.1 s each give 0.6 s of blinking, and the object is destroyed
        // one frame later.
        for (int i = 0; i < 3; i++)
        {
            _Mono组件._SR_Model.SetAlpha(0);
            _Mono组件._SR_影子.SetAlpha(0);
            yield return t1;
            _Mono组件._SR_Model.SetAlpha(1);
            _Mono组件._SR_影子.SetAlpha(1);
            yield return t1;
        }
        yield return null;
        UnityEngine.Object.Destroy(_Mono.gameObject);
    }
}

/*
 * Runs 金池's ascension phase. Entry makes its collider a trigger, sets _Is飞升 and fades both glow
 * sprites in from transparent. A random timer then spawns up to 12 zombies through the 僵尸生成器, each
 * with a death-counting callback. After all 12 have died, the next expiry fades the glows out and
 * the one after returns to 站立. OnExit undoes the trigger, the flag and the halo.
 */
using DG.Tweening;
using BELTELIO;
using UnityEngine;

public class EnemyState_金池_飞升 : EnemyState_Boss
{
    Color _Co_功德金光, _Co_光圈;

    int _最大生成数量 = 12;
    bool _下次僵尸死亡后返回站立;
    bool _特效已经关闭;
    int _死亡僵尸数量;
    EnemyAI_幽魂_金池 _Mono_金池;

    bool _可以生成僵尸;

    int _已经生成的数量;
    public override EnemyState_Base Init(Enemy_StateData_Base data)
    {
        base.Init(data);
        _Mono_金池 = (EnemyAI_幽魂_金池)data._Mono;
        _Co_功德金光 = _Mono_金池._SR_功德金光.color;
        _Co_光圈 = _Mono_金池._SR_光圈.color;
        _Mono_金池 = (EnemyAI_幽魂_金池)data._Mono;
        return this;
    }

    public override void OnEnter()
    {
        _Ani.Play("飞升");
        _死亡僵尸数量 = 0;
        _Mono组件._Co2D_自身碰撞器.isTrigger = true;
        _下次僵尸死亡后返回站立 = false;
        _Mono_金池._Data_Boss._Is飞升 = true;
        _特效已经关闭 = false;
        _可以生成僵尸 = true;
        _已经生成的数量 = 0;
        // The first spawn comes 2 to 4 s after entry, and later ticks come 1 to 2.5 s apart.
        _Timer = Random.Range(2f, 4f);


        Color color1 = _Co_功德金光;
        Color color2 = _Co_光圈;
        color1.a = 0f;
        color2.a = 0f;
        _Mono_金池._SR_功德金光.color = color1;
        _Mono_金池._SR_光圈.color = color2;
        _Mono_金池._SR_功德金光.DOFade(_Co_功德金光.a, 1f);
        _Mono_金池._SR_光圈.DOFade(_Co_光圈.a, 1f);
        _Mono_金池._GO_飞升光环.SetActive(true);
    }

    public override void OnExit()
    {
        _Mono组件._Co2D_自身碰撞器.isTrigger = false;
        _Mono_金池._Data_Boss._Is飞升 = false;
        _Mono_金池._GO_飞升光环.SetActive(false);
    }

    public override void OnUpdate()
    {
        _Timer -= Time.deltaTime;
        if (_Timer <= 0)
        {
            _Timer = Random.Range(1f, 2.5f);

            if (_下次僵尸死亡后返回站立)
            {
                if (_特效已经关闭)
                {
                    _Mono.ChangeState(EnemyStateName_Type.站立);
                }
                else
                {
                    _特效已经关闭 = true;

                    _Mono_金池._SR_功德金光.DOFade(0f, 1f);
                    _Mono_金池._SR_光圈.DOFade(0f, 1f);
                }

            }
            else if (_可以生成僵尸)
            {
                // The count rises before the check, so the twelfth tick still spawns and then
                // closes spawning: exactly 12 zombies.
                _已经生成的数量++;
                if (_已经生成的数量 >= _最大生成数量)
                {
                    _可以生成僵尸 = false;
                }
                _Mono_金池._僵尸生成器.F_生成一只僵尸(_Mono.transform, F_小僵尸死亡回调);
            }
        }
    }

    void F_小僵尸死亡回调()
    {
        // A zombie reports once, whether it is killed or reaches 金池, so 12 reports means every
        // spawned zombie has finished.
        _死亡僵尸数量++;
        if (_死亡僵尸数量 >= _最大生成数量)
        {
            _下次僵尸死亡后返回站立 = true;
        }
    }
}

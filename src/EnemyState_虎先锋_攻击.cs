/*
 * Runs a boss's attack state. On entry it picks one move coroutine at random, based on distance to
 * the chase target, and runs it on the owning MonoBehaviour. Each move ends by switching back to
 * the standing state. Damage and knockback come from move data loaded once in Init and are written
 * onto the shared attack-check component at the start of each move. OnExit stops the running move
 * and restores the drag, the layer-collision setting and the counter flag that some moves change.
 */
using System.Collections;
using System.Collections.Generic;
using BELTELIO;
using UnityEngine;

public class EnemyState_虎先锋_攻击 : EnemyState_Boss
{
    //招式数值
    private DataInfo_Enemy招式数值 跳砸;
    private DataInfo_Enemy招式数值 农夫三拳;
    private DataInfo_Enemy招式数值 突刺拔刀斩;
    private DataInfo_Enemy招式数值 拔刀横扫;
    private DataInfo_Enemy招式数值 虎啸;
    private DataInfo_Enemy招式数值 铜头铁臂_反击;
    private DataInfo_Enemy招式数值 拔刀三连;
    private DataInfo_Enemy招式数值 剑气三连;

    /// <summary>
    /// F_更新攻击方向 refreshes both fields, and the lunges and projectile aim then read them.
    /// </summary>
    Vector2 _目标位置, _攻击方向;
    /// <summary>
    /// The running move's handle is kept so that F_攻击 and OnExit can stop it.
    /// </summary>
    private Coroutine _Cor_攻击;
    /// <summary>
    /// Drag is captured on entry because the thrust move sets drag to zero, and both the thrust and
    /// OnExit restore it from here.
    /// </summary>
    private float _EnterDrag;
    private EnemyAI_虎先锋 _Mono_虎先锋;

    public override EnemyState_Base Init(Enemy_StateData_Base data)
    {
        // This cast requires data._Mono to be an EnemyAI_虎先锋, or it throws InvalidCastException.
        _Mono_虎先锋 = (EnemyAI_虎先锋)data._Mono;
        跳砸 = MyDataManager.Instance._SOData_Enemy.F_招式数值(4001);
        农夫三拳 = MyDataManager.Instance._SOData_Enemy.F_招式数值(4002);
        突刺拔刀斩 = MyDataManager.Instance._SOData_Enemy.F_招式数值(4003);
        拔刀横扫 = MyDataManager.Instance._SOData_Enemy.F_招式数值(4004);
        虎啸 = MyDataManager.Instance._SOData_Enemy.F_招式数值(4005);
        铜头铁臂_反击 = MyDataManager.Instance._SOData_Enemy.F_招式数值(4006);
        拔刀三连 = MyDataManager.Instance._SOData_Enemy.F_招式数值(4007);
        剑气三连 = MyDataManager.Instance._SOData_Enemy.F_招式数值(4008);
        return base.Init(data);
    }
    public override void OnEnter()
    {
        _Rb2D.velocity = Vector2.zero;
        _EnterDrag = _Rb2D.drag;

        _Mono_虎先锋._Is铜头铁臂 = false;

        F_攻击();
    }

    public override void OnExit()
    {
        _Mono_虎先锋._Is铜头铁臂 = false;
        if(_Cor_攻击 != null)
        {
            _Data._Mono组件.StopCoroutine(_Cor_攻击);
            _Cor_攻击 = null;
        }
        _Rb2D.drag = _EnterDrag;
        // IgnoreLayerCollision is a global Physics2D setting, so it must be re-enabled here in
        // case the thrust move was cut off while layers 6 and 3 were ignoring each other.
        Physics2D.IgnoreLayerCollision(6, 3, false);
    }

    public override void OnUpdate()
    {
        
    }
    
    void F_攻击()
    {
        if (_Cor_攻击 != null)
        {
            _Data._Mono组件.StopCoroutine(_Cor_攻击);
        }
        Vector2 _this位置 = _Mono.transform.position;
        _目标位置 = _Data._Pos_追击目标位置;
        // Within 10 units, the integer Random.Range(0, 5) returns 0 to 4, so each of the five
        // close moves has a 1 in 5 chance.
        if (Vector2.Distance(_this位置, _目标位置) < 10f)
        {
            int idx = Random.Range(0, 5);
            switch (idx)
            {
                case 0: _Cor_攻击 = _Mono组件.StartCoroutine(Cor_农夫三拳()); break;
                case 1: _Cor_攻击 = _Mono组件.StartCoroutine(Cor_拔刀横扫()); break;
                case 2: _Cor_攻击 = _Mono组件.StartCoroutine(Cor_拔刀三连()); break;
                case 3: _Cor_攻击 = _Mono组件.StartCoroutine(Cor_铜头铁臂()); break;
                case 4: _Cor_攻击 = _Mono组件.StartCoroutine(Cor_虎啸()); break;
                default: _Cor_攻击 = _Mono组件.StartCoroutine(Cor_农夫三拳()); break;
            }
        }
        else
        {
            // Farther away, the code first tries the sword-wave volley, but only when the vertical
            // gap is under 3 and a roll beats 0.466. Otherwise a fresh roll gives the jump smash
            // at 0.65 and the thrust for the rest. For example, at equal height the chances are
            // 0.466 for the volley, 0.534 × 0.65 ≈ 0.347 for the jump and ≈ 0.187 for the thrust.
            float _Y = Mathf.Abs(_this位置.y - _目标位置.y);
            if(_Y < 3f && Random.value < 0.466f)
            {
                _Cor_攻击 = _Mono组件.StartCoroutine(Cor_剑气三连());
            }
            else if (Random.value < 0.65f)
            {
                _Cor_攻击 = _Mono组件.StartCoroutine(Cor_跳砸());
            }
            else
            {
                _Cor_攻击 = _Mono组件.StartCoroutine(Cor_突刺拔刀斩());
            }
        }
    }

    void F_更新攻击方向()
    {
        _目标位置 = _Data._Pos_追击目标位置;
        Vector2 _this位置 = _Mono.transform.position;
        _攻击方向 = (_目标位置 - _this位置).normalized;
        // Facing follows the sign of x, so an x of exactly 0 faces left (-1).
        _Mono.transform.localScale = new Vector3(_攻击方向.x > 0 ? 1f : -1f, 1f, 1f);
    }
    IEnumerator Cor_农夫三拳()
    {
        _Ani.Play("农夫三拳");
        // Damage is the boss's Atk multiplied by the move's coefficient, and knockback is taken
        // directly from the move data.
        _Mono组件._C_攻击判断._伤害 = _Mono._Data._Atk * 农夫三拳._伤害系数;
        _Mono组件._C_攻击判断._击退力度 = 农夫三拳._击退力度;

        _Rb2D.velocity = Vector2.zero;
        //等待第一帧
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.35f));

        // Each punch re-aims at the target's current position before lunging. The whole combo runs
        // about 0.35 + 0.55 + 0.85 + 0.5 = 2.25 s plus the frames spent in the waits.
        F_更新攻击方向();
        _Rb2D.velocity = _攻击方向 * 35f;

        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.55f));

        F_更新攻击方向();
        _Rb2D.velocity = _攻击方向 * 40f;

        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.85f));

        F_更新攻击方向();
        _Rb2D.velocity = _攻击方向 * 40f;

        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.5f));

        _Mono.ChangeState(EnemyStateName_Type.站立);

    }
    IEnumerator Cor_剑气三连()
    {
        _Ani.Play("剑气三连");
        _Mono组件._C_攻击判断._伤害 = _Mono._Data._Atk * 剑气三连._伤害系数;
        _Mono组件._C_攻击判断._击退力度 = 剑气三连._击退力度;

        _Rb2D.velocity = Vector2.zero;

        // The projectile type is chosen once per volley, with a 50% chance for the blood tornado
        // and 50% for the sword wave, and all three shots use it.
        bool _是血龙 = Random.value < 0.5f;
        C_弹道 _弹道Prefab = _是血龙 ? _Mono_虎先锋._C_弹道_血龙卷Prefab : _Data._Mono组件._C_弹道_剑气Prefab;

        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.25f));
        F_更新攻击方向();
        _Rb2D.velocity = _攻击方向 * 15f;
        F_发射弓箭(_弹道Prefab);

        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.8f));
        F_更新攻击方向();
        _Rb2D.velocity = _攻击方向 * 15f;
        F_发射弓箭(_弹道Prefab);

        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.5f));
        F_更新攻击方向();
        _Rb2D.velocity = _攻击方向 * 18f;
        F_发射弓箭(_弹道Prefab);

        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.35f));
        _Mono.ChangeState(EnemyStateName_Type.站立);

    }

    void F_发射弓箭(C_弹道 prefab)
    {
        AudioManager.Instance.F_Play_SFX_弓狼射箭();
        float _absX = Mathf.Abs(_攻击方向.x);
        float _absY = Mathf.Abs(_攻击方向.y);
        // If |y| is below 0.33·|x|, the aim is kept as is. Otherwise y is flattened to ±0.33·|x|,
        // keeping its sign, and the vector is renormalised. For example, (0.6, 0.8) becomes (0.6,
        // 0.198), which normalises to about (0.95, 0.31). A purely vertical aim becomes (0, 0).
        var _方向 = _absY < _absX * 0.33f ? _攻击方向: new Vector2(_攻击方向.x, _攻击方向.y / _absY * 0.33f * _absX).normalized;
        // The projectile copies the attack-check damage at launch, so the move must set that
        // damage before firing.
        Object.Instantiate(prefab, _Mono.transform.position, Quaternion.identity).F_Init(_方向, _Mono组件._C_攻击判断._伤害);
    }
    IEnumerator Cor_拔刀三连()
    {
        _Ani.Play("拔刀三连");
        _Mono组件._C_攻击判断._伤害 = _Mono._Data._Atk * 拔刀三连._伤害系数;
        _Mono组件._C_攻击判断._击退力度 = 拔刀三连._击退力度;

        _Rb2D.velocity = Vector2.zero;
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.4f));

        F_更新攻击方向();
        // The lunge is applied one frame after the facing flip.
        yield return null;
        _Rb2D.velocity = _攻击方向 * 35f;

        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.6f));

        F_更新攻击方向();
        yield return null;
        _Rb2D.velocity = _攻击方向 * 35f;

        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.9f));

        F_更新攻击方向();
        yield return null;
        float _攻击Timer = 0f;
        // The final slash pushes at 48 for 0.1 s of unfrozen time. While _Is被定 is true, the timer
        // pauses and velocity is not reapplied, so the burst resumes once the freeze ends.
        while(_攻击Timer < 0.1f)
        {
            if (_Mono._Is被定 == false)
            {
                _Rb2D.velocity = _攻击方向 * 48f;
                _攻击Timer += Time.deltaTime;
            }
            yield return null;
        }

        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.73f));

        _Mono.ChangeState(EnemyStateName_Type.站立);

    }

    IEnumerator Cor_拔刀横扫()
    {
        _Ani.Play("拔刀横扫");
        _Mono组件._C_攻击判断._伤害 = _Mono._Data._Atk * 拔刀横扫._伤害系数;
        _Mono组件._C_攻击判断._击退力度 = 拔刀横扫._击退力度;


        _Rb2D.velocity = Vector2.zero;
        // 45/60 is a 0.75 s wind-up.
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(45f / 60f));

        F_更新攻击方向();
        _Rb2D.velocity = _攻击方向 * 40f;

        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.325f));

        _Mono.ChangeState(EnemyStateName_Type.站立);

    }

    IEnumerator Cor_虎啸()
    {
        _Ani.Play("虎啸");
        AudioManager.Instance.F_Play_SFX_虎先锋咆哮();
        _Mono组件._C_攻击判断._伤害 = _Mono._Data._Atk * 虎啸._伤害系数;
        _Mono组件._C_攻击判断._击退力度 = 虎啸._击退力度;


        _Rb2D.velocity = Vector2.zero;
        // 110/110 is a 1 s roar before the punch.
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(110f / 110f));
        _Ani.Play("直拳");
        _Rb2D.velocity = Vector2.zero;
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.25f));


        F_更新攻击方向();
        float _攻击Timer = 0f;
        while(_攻击Timer < 0.1f)
        {
            if (_Mono._Is被定 == false)
            {
                _Rb2D.velocity = _攻击方向 * 65f;
                _攻击Timer += Time.deltaTime;
            }
            yield return null;
        }
        

        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.45f));

        _Mono.ChangeState(EnemyStateName_Type.站立);

    }
    IEnumerator Cor_突刺拔刀斩()
    {
        _Ani.Play("突刺拔刀斩");
        _Mono组件._C_攻击判断._伤害 = _Mono._Data._Atk * 突刺拔刀斩._伤害系数;
        _Mono组件._C_攻击判断._击退力度 = 突刺拔刀斩._击退力度;

        _Rb2D.velocity = Vector2.zero;
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.45f));

        // With collisions between layers 6 and 3 ignored and drag at zero, the 70-speed dash
        // carries through for 0.33 s before both are restored.
        Physics2D.IgnoreLayerCollision(6, 3, true);
        _Rb2D.drag = 0;
        F_更新攻击方向();
        _Rb2D.velocity = _攻击方向 * 70f;

        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.33f));
        Physics2D.IgnoreLayerCollision(6, 3, false);
        _Rb2D.drag = _EnterDrag;

        _Mono.ChangeState(EnemyStateName_Type.站立);

    }


    IEnumerator Cor_跳砸()
    {
        _Ani.Play("跳砸");
        _Mono组件._C_攻击判断._伤害 = _Mono._Data._Atk * 跳砸._伤害系数;
        _Mono组件._C_攻击判断._击退力度 = 跳砸._击退力度;

        _Rb2D.velocity = Vector2.zero;

        // The boss makes three hops at speed 20, re-aiming every 0.17 s. The final push at 25
        // reuses the last hop's direction without re-aiming.
        for (int _第X下 = 0; _第X下 < 3; ++_第X下)
        {
            F_更新攻击方向();
            _Rb2D.velocity = _攻击方向 * 20f;
            yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.17f));
        }
        _Rb2D.velocity = _攻击方向 * 25f;
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.51f));



        _Mono.ChangeState(EnemyStateName_Type.站立);

    }

    IEnumerator Cor_铜头铁臂()
    {
        _Ani.Play("铜头铁臂");
        _Mono组件._C_攻击判断._伤害 = _Mono._Data._Atk * 铜头铁臂_反击._伤害系数;
        _Mono组件._C_攻击判断._击退力度 = 铜头铁臂_反击._击退力度;

        _Rb2D.velocity = Vector2.zero;
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.2f));

        // Raising this flag opens the counter window, and anything that clears it during the loop
        // triggers the fast counter branch.
        _Mono_虎先锋._Is铜头铁臂 = true;

        int 铜头铁臂后招式 = 1; // 1为第一段 2为反击
        float _攻击Timer = 0f;
        // The window lasts 1.114514 s of unfrozen time. Setting the timer to 999 ends the loop on
        // the next check after a counter is detected.
        while (_攻击Timer < 1.114514f)
        {
            if (_Mono._Is被定 == false)
            {
                _攻击Timer += Time.deltaTime;
            }

            if(_Mono_虎先锋._Is铜头铁臂 == false)
            {
                铜头铁臂后招式 = 2;
                AudioManager.Instance.F_Play_SFX_弹反();
                _攻击Timer = 999f;
            }

            yield return null;
        }
        // Without a counter, the punch follows a 0.25 s wind-up. After a counter, the faster
        // animation and a 0.05 s wind-up are used, and both lunges are then the same.
        if(铜头铁臂后招式 == 1)
        {
            _Ani.Play("直拳");

            _Rb2D.velocity = Vector2.zero;
            yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.25f));

            F_更新攻击方向();
            _Rb2D.velocity = _攻击方向 * 35f;
            yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.55f));
        }
        else if (铜头铁臂后招式 == 2)
        {
            _Ani.Play("直拳_快");

            _Rb2D.velocity = Vector2.zero;
            yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.05f));

            F_更新攻击方向();
            _Rb2D.velocity = _攻击方向 * 35f;
            yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.55f));
        }
        _Mono.ChangeState(EnemyStateName_Type.站立);

    }
}

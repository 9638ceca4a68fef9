/*
 * Runs a boss whose attack state rolls it in a straight line toward the chase target while
 * spawning ground fire, and whose strong hits put it into _被击飞成保龄球中 mode. EnemyAI_灵珠 registers
 * four FSM states and handles damage in BeAttack. OnCollisionEnter2D turns that mode into one
 * collision that applies a fixed AttackInfo to the struck object and to the boss itself. The 受击
 * state sets and clears the flag on enter and exit. The 攻击 state writes the layer directly: 14
 * while rolling and 6 afterwards.
 */
using System.Collections;
using UnityEngine;
using DG.Tweening;
using BELTELIO;

public class EnemyAI_灵珠 : EnemyAI_Boss
{
    public bool _开启固定出招;
    private bool _m被击飞成保龄球中;

    /// <summary>
    /// Every write, even of an unchanged value, logs and reassigns the layer: 0 while true, 6 while
    /// false. OnCollisionEnter2D can therefore rely on the layer matching the flag. The backing
    /// field is written only through this setter.
    /// </summary>
    public bool _被击飞成保龄球中
    {
        get => _m被击飞成保龄球中;
        set
        {
            _m被击飞成保龄球中 = value;
            Debug.LogError($"_被击飞成保龄球中:{value}");
            if (_m被击飞成保龄球中)
            {
                gameObject.layer = 0;
            }
            else
            {
                gameObject.layer = 6;
            }
        }
    }
    public int _固定出招序号 = 1;

    /// <summary>
    /// F_生成火焰 picks one of these at random for each fire, so the array must hold at least one
    /// entry.
    /// </summary>
    public Transform[] _List_Tsf_火;
    public Enemy_急如火_地上火焰 _C_地上火焰;
    /// <summary>
    /// BeAttack sets this before switching to 受击, so EnemyState_灵珠_受击.OnEnter can choose between
    /// its two branches.
    /// </summary>
    public bool _强破坏受击;

    /// <summary>
    /// The flag reset goes through the property, so the layer also starts at 6.
    /// </summary>
    public override void F_添加状态()
    {
        _FSM.AddState(EnemyStateName_Type.站立, new EnemyState_灵珠_站立().Init(_Data));
        _FSM.AddState(EnemyStateName_Type.受击, new EnemyState_灵珠_受击().Init(_Data));
        _FSM.AddState(EnemyStateName_Type.死亡, new EnemyState_Boss_死亡().Init(_Data));
        _FSM.AddState(EnemyStateName_Type.攻击, new EnemyState_灵珠_攻击().Init(_Data));
        _强破坏受击 = false;
        _被击飞成保龄球中 = false;

    }

    /// <summary>
    /// The strong-hit branch runs before the death check. A strong hit that drops 生命 to zero or
    /// below therefore enters 受击, not 死亡, and grants no experience on that call.
    /// </summary>
    public override void BeAttack(AttackInfo attackInfo)
    {
        if (_Data._Is死亡)
            return;
        if (_Data._Is虚幻)
            return;

        if (_Is被定)
        {
            Debug.Log($"<<{name}>>_Is被定前_被攻击<<{attackInfo.atk_生命}>>");
            // The flat value for 1402 is added first, then the total is scaled by one plus the
            // value for 1403; e.g. 10 damage with values 5 and 0.2 becomes (10+5)*1.2 = 18.
            attackInfo.atk_生命 += MyDataManager.Instance.F_Get_PlayerLevel_BuffVal(1402);
            attackInfo.atk_生命 *= (1 + MyDataManager.Instance.F_Get_PlayerLevel_BuffVal(1403));
        }
        Debug.Log($"<<{name}>>被攻击<<{attackInfo.atk_生命}>>");
        // Drag goes back to _StartDrag on each hit and in both collision callbacks.
        _Data._Mono组件._Rb2D.drag = _Data._StartDrag;

        _BeAttack_Pos = attackInfo.atk_Pos;
        _BeAttack_击退力度 = 0;     //Boss取消击退

        // Stopping the running flash before starting a new one keeps repeated hits from stacking
        // colour coroutines.
        if (_Cor_受击变色 != null)
            StopCoroutine(_Cor_受击变色);
        _Cor_受击变色 = StartCoroutine(Cor_受击变色());

        _Data._Curr生命 -= attackInfo.atk_生命;
        _Data.F_设置UI血量(_Data._Curr生命, _Data._MaxHP);

        if (attackInfo.atk_强破坏力)
        {
            // A strong hit multiplies the attacker's knockback by 6, e.g. 3 becomes 18. It also
            // empties the stagger gauge, raises its cap and arms the collision hit.
            _BeAttack_击退力度 = attackInfo.atk_击退力度 * 6;
            _Data._Curr僵直数值 = 0;
            _Data._Max僵直数值 += _Data._僵直数值增长;
            _强破坏受击 = true;
            _被击飞成保龄球中 = true;
            ChangeState(EnemyStateName_Type.受击);
            return;

        }
        if (_Data._Curr生命 <= 0)
        {
            GameManager.Instance.F_获得经验(_Data._击杀经验值);
            ChangeState(EnemyStateName_Type.死亡);
            return;
        }
        if (attackInfo.atk_有僵直)
        {
            _Data._Curr僵直数值 += attackInfo.atk_僵直;
            // Once the gauge reaches the cap, it resets and the cap grows by _僵直数值增长 (cap 100 with
            // growth 20 becomes 120), then an ordinary 受击 starts.
            if (_Data._Curr僵直数值 >= _Data._Max僵直数值)
            {
                _Data._Curr僵直数值 = 0;
                _Data._Max僵直数值 += _Data._僵直数值增长;
                _强破坏受击 = false;
                ChangeState(EnemyStateName_Type.受击);
            }
            else
            {
                // _BeAttack_击退力度 is still 0 on this path, so this sets the velocity to zero
                // instead of pushing the boss.
                _Data._Mono组件._Rb2D.velocity = 0.8f * _BeAttack_击退力度 * new Vector2(transform.position.x > _BeAttack_Pos.x ? 1 : -1, 0);
            }
        }
    }
    protected override void OnCollisionEnter2D(Collision2D collision)
    {
        _Data._Mono组件._Rb2D.drag = _Data._StartDrag;
        if (_被击飞成保龄球中)
        {
            Debug.LogError($"灵珠Collision:{collision.gameObject.name}--{collision.gameObject.layer}");
            // This only happens while the flag is set and the other object is on one of these five
            // layers.
            if ((collision.gameObject.layer == 6 ||
                collision.gameObject.layer == 11 ||
                collision.gameObject.layer == 12 ||
                collision.gameObject.layer == 14 ||
                collision.gameObject.layer == 15))
            {
                // The flag is cleared before the damage calls, so further collisions are ignored
                // until a strong hit sets it again; the setter also moves the boss back to layer
                // 6.
                _被击飞成保龄球中 = false;

                if (collision.gameObject.TryGetComponent(out IBeAttack beAttack))
                {
                    beAttack.BeAttack(new AttackInfo
                    {
                        atk_生命 = 999,
                        atk_阴阳 = 0,
                        atk_僵直 = 666,
                        atk_击退力度 = 10,
                        atk_Pos = transform.position,
                        atk_Is远程 = false,
                        atk_Is地面 = true,
                        atk_强破坏力 = false,
                        atk_有僵直 = true,
                        atk_可以被闪避 = false,
                    });
                }
                // The self-hit is not a strong hit and carries stagger. It subtracts 999 生命 and
                // may lead to 死亡; otherwise it adds 666 to the stagger gauge.
                BeAttack(new AttackInfo
                {
                    atk_生命 = 999,
                    atk_阴阳 = 0,
                    atk_僵直 = 666,
                    atk_击退力度 = 10,
                    atk_Pos = transform.position,
                    atk_Is远程 = false,
                    atk_Is地面 = true,
                    atk_强破坏力 = false,
                    atk_有僵直 = true,
                    atk_可以被闪避 = false,
                });
            }
        }
    }
    protected override void OnCollisionStay2D(Collision2D collision)
    {
        _Data._Mono组件._Rb2D.drag = _Data._StartDrag;
    }
}


/// <summary>
/// Stagger state that turns the knockback stored by BeAttack into velocity and returns to 站立 after
/// _受击僵直时长.
/// </summary>
public class EnemyState_灵珠_受击 : EnemyState_Boss_受击
{
    private EnemyAI_灵珠 _Mono_灵珠;
    private float _保龄球Timer;
    private float _保龄球Time = 0.66f;
    public override EnemyState_Base Init(Enemy_StateData_Base data)
    {
        // data._Mono must be an EnemyAI_灵珠, or the cast throws InvalidCastException.
        _Mono_灵珠 = (EnemyAI_灵珠)data._Mono;
        return base.Init(data);
    }
    public override void OnEnter()
    {
        // A heavy hit sets the bowling-ball flag again, since leaving the attack state put the
        // ground layer back, and plays the jump animation; any other stagger clears the flag.
        if (_Mono_灵珠._强破坏受击)
        {
            _保龄球Timer = _保龄球Time;
            _Mono_灵珠._被击飞成保龄球中 = true;
            _Ani.Play("死亡前跳跃");
        }
        else
        {
            _Mono_灵珠._被击飞成保龄球中 = false;
            _保龄球Timer = -1;
            _Ani.Play(_AniID_受击);
        }
        // The push points away from _BeAttack_Pos: a hit from the left pushes right. Its strength
        // is 0 after an ordinary stagger and six times the attack's knockback after a strong hit.
        _Mono组件._Rb2D.velocity = _Mono._BeAttack_击退力度 * new Vector2(_Mono.transform.position.x > _Mono._BeAttack_Pos.x ? 1 : -1, 0);
        // localScale.x is 1 when the hit source is to the right and -1 otherwise, the opposite
        // sign of the push.
        _Mono.transform.localScale = new Vector3(_Mono._BeAttack_Pos.x > _Mono.transform.position.x ? 1 : -1, 1, 1);
        _Timer = _Mono._受击僵直时长;
    }
    public override void OnExit()
    {
        // Leaving the stagger always clears the flag, which also puts the boss back on layer 6.
        _Mono_灵珠._被击飞成保龄球中 = false;
    }
    public override void OnUpdate()
    {
        _Timer -= Time.deltaTime;
        if (_Timer <= 0)
        {
            _Mono.ChangeState(EnemyStateName_Type.站立);
        }
    }
}
/// <summary>
/// The only attack is a rolling charge, run by Cor_龙车 on _Mono组件.
/// </summary>
public class EnemyState_灵珠_攻击 : EnemyState_Boss
{
    private EnemyAI_灵珠 _Mono_灵珠;
    DataInfo_Enemy招式数值 翻滚撞击;
    Vector2 _目标位置;
    Vector2 _攻击方向;
    private float _EnterDrag;
    bool _跟随移动;
    Vector2 _MoveDirSpeed;
    public override EnemyState_Base Init(Enemy_StateData_Base data)
    {
        _Mono_灵珠 = (EnemyAI_灵珠)data._Mono;
        // Damage factor and knockback for the charge come from move entry 21001, read once at
        // Init.
        翻滚撞击 = MyDataManager.Instance._SOData_Enemy.F_招式数值(21001);
        return base.Init(data);
    }

    public override void OnUpdate()
    {
        if (_跟随移动)
        {
            _Rb2D.velocity = Vector2.Lerp(_Rb2D.velocity, _MoveDirSpeed, Time.deltaTime * 10.9f);
        }
    }
    public override void OnEnter()
    {
        _跟随移动 = false;
        _Rb2D.velocity = Vector2.zero;
        // The drag at entry is saved so OnExit can restore it after an interrupted charge.
        _EnterDrag = _Rb2D.drag;
        _Data._Mono组件.StopAllCoroutines();
        F_攻击();

    }
    /// <summary>
    /// This undoes whatever an interrupted charge left on: the hitbox, animation speed, layer and
    /// drag, plus the body type, own collider and collisions between layer 6 and layers 3 and 10.
    /// </summary>
    public override void OnExit()
    {
        _Ani.SetFloat("移动速度", 0);
        _Data._Mono组件.StopAllCoroutines();
        _Mono组件._C_攻击判断.gameObject.SetActive(false);
        _跟随移动 = false;
        _Rb2D.bodyType = RigidbodyType2D.Dynamic;
        _Mono组件._Co2D_自身碰撞器.enabled = true;
        _Rb2D.drag = _EnterDrag;
        _Mono.gameObject.layer = 6;
        Physics2D.IgnoreLayerCollision(6, 3, false);
        Physics2D.IgnoreLayerCollision(6, 10, false);
    }


    void F_攻击()
    {
        _Mono组件.StartCoroutine(Cor_龙车());
    }



    void F_发射弓箭(Vector2 dir)
    {
    }


    void F_更新攻击方向()
    {
        _目标位置 = _Data._Pos_追击目标位置;
        Vector2 _起始位置 = _Mono.transform.position;
        // The direction is fixed once per charge: a target offset of (3,4) gives (0.6,0.8) and
        // scale x 1. A target at the boss's own position gives a zero vector, so the charge does
        // not move.
        _攻击方向 = (_目标位置 - _起始位置).normalized;
        _Mono.transform.localScale = new Vector3(_攻击方向.x > 0 ? 1 : -1, 1, 1);
    }

    /// <summary>
    /// The charge runs in 0.1 s steps: 6 speed-up steps, 3 to 7 full-speed steps, 8 slow-down
    /// steps, then a 1.66 s pause before 站立.
    /// </summary>
    IEnumerator Cor_龙车()
    {
        _Ani.Play("移动_左右_2");
        _Mono组件._C_攻击判断._伤害 = _Mono._Data._Atk * 翻滚撞击._伤害系数;
        _Mono组件._C_攻击判断._击退力度 = 翻滚撞击._击退力度;
        _Rb2D.velocity = Vector2.zero;
        F_更新攻击方向();
        _Mono.gameObject.layer = 14;
        float 最大旋转速度 = 3f;
        float 最大速度 = 26f;
        _Mono组件._C_攻击判断.gameObject.SetActive(true);

        for (int i = 1; i <= 6; i++)
        {
            // value runs from 1/8 to 6/8, so speed climbs from 3.25 to 19.5 and animation speed
            // from 0.725 to 2.35. Full speed is reached only in the next loop. Fire spawns on
            // steps 4 to 6.
            float value = i / 8f;
            _Ani.SetFloat("移动速度", Mathf.Lerp(0.4f, 最大旋转速度, value));
            _Rb2D.velocity = _攻击方向 * Mathf.Lerp(0, 最大速度, value);
            if (i >= 4)
            {
                F_生成火焰();
            }
            yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.1f));
        }
        // Random.Range with ints excludes the upper bound, so this phase lasts 3 to 7 steps.
        int ran持续时间 = UnityEngine.Random.Range(3, 8);
        for (int i = 0; i < ran持续时间; i++)
        {
            F_生成火焰();
            _Rb2D.velocity = _攻击方向 * 最大速度;
            yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.1f));
        }

        for (int i = 1; i <= 8; i++)
        {
            if (i <= 4)
            {
                F_生成火焰();
            }
            float value = i / 8f;
            // value+0.2 passes 1 at step 7 and Lerp clamps it, so animation speed reaches 0 one
            // step before the velocity does at step 8.
            _Ani.SetFloat("移动速度", Mathf.Lerp(最大旋转速度, 0, value + 0.2f));
            _Rb2D.velocity = _攻击方向 * Mathf.Lerp(最大速度, 0, value);
            yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.1f));
        }
        _Mono组件._C_攻击判断.gameObject.SetActive(false);
        _Mono.gameObject.layer = 6;
        _Ani.SetFloat("移动速度", 0);
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(1.66f));
        _Mono.ChangeState(EnemyStateName_Type.站立);
    }

    void F_生成火焰()
    {
        // Each fire appears at a random spawn transform and gets one third of the charge hitbox
        // damage, e.g. 30 becomes 10.
        UnityEngine.Object.Instantiate(_Mono_灵珠._C_地上火焰,
            _Mono_灵珠._List_Tsf_火[UnityEngine.Random.Range(0, _Mono_灵珠._List_Tsf_火.Length)].position,
            Quaternion.identity)._C_攻击判断._伤害 = _Mono组件._C_攻击判断._伤害 / 3;
    }
}

/*
 * Runs an enemy whose _飞_高 flag, while true, makes it drop incoming hits and turns off contact
 * with the player's collider. The stand, wander and chase states add their planned durations to
 * _MoveTimer on entry, and the flag flips whenever that total passes a random threshold between 4
 * and 8. The attack state picks its pattern from the flag, and the high pattern ends by forcing
 * the flag false. Init must run first, since it fetches the collider that the flag's setter uses.
 */
using System.Collections;
using UnityEngine;
using BELTELIO;

public class EnemyAI_青蝠 : EnemyAI_狼剑客
{
    public bool _m飞_高;

    /// <summary>
    /// The new value is passed as IgnoreCollision's ignore argument, so writes must go through this
    /// property, not _m飞_高, to keep the physics in step.
    /// </summary>
    public bool _飞_高 { get => _m飞_高; set { _m飞_高 = value; Physics2D.IgnoreCollision(_Data._Mono组件._Co2D_自身碰撞器, _PlayerCo, _m飞_高); } }
    [HideInInspector]
    public Collider2D _PlayerCo;
    public override void BeAttack(AttackInfo attackInfo)
    {
        if (_m飞_高)
        {
            return;
        }
        else
        {
            base.BeAttack(attackInfo);
        }
    }
    public override void F_重置()
    {
        base.F_重置();
        _飞_高 = false;
        _MoveTimer = 0;
    }
    /// <summary>
    /// _mMoveTimer accumulates state durations, and _mMoveTimerVal is the threshold it must exceed,
    /// redrawn after each flip.
    /// </summary>
    private float _mMoveTimer;
    private float _mMoveTimerVal;
    public override void Init()
    {
        if (_已经进入初始化)
        {
            Debug.Log(this.name + ">>已经初始化！");
            return;
        }
        _已经进入初始化 = true;
        var data = _Data;
        // This is assigned before the next line because the _飞_高 setter passes it to
        // IgnoreCollision.
        _PlayerCo = GameManager.Instance._PC.GetComponent<Collider2D>();
        _飞_高 = false;
        _mMoveTimerVal = Random.Range(4f, 8f);

        _FSM.AddState(EnemyStateName_Type.死亡, new EnemyState_狼剑客_死亡().Init(_Data));
        _FSM.AddState(EnemyStateName_Type.受击, new EnemyState_青蝠_受击().Init(_Data));
        _FSM.AddState(EnemyStateName_Type.站立, new EnemyState_青蝠_站立().Init(_Data));
        _FSM.AddState(EnemyStateName_Type.散步, new EnemyState_青蝠_散步().Init(_Data));
        _FSM.AddState(EnemyStateName_Type.追击, new EnemyState_青蝠_追击().Init(_Data));
        _FSM.AddState(EnemyStateName_Type.攻击, new EnemyState_青蝠_攻击().Init(_Data));
    }
    /// <summary>
    /// Each assignment checks the threshold once. On overshoot the flag flips, the excess carries
    /// over and a new threshold is drawn. With a threshold of 5, a timer of 4.8 plus 0.5 gives 5.3,
    /// so the flag flips and the timer becomes 0.3.
    /// </summary>
    public float _MoveTimer { get => _mMoveTimer; set { _mMoveTimer = value; if (_mMoveTimer > _mMoveTimerVal) { _飞_高 = !_飞_高; _mMoveTimer -= _mMoveTimerVal; _mMoveTimerVal = Random.Range(4f, 8f); } } }
    /// <summary>
    /// 强制改变飞行高度状态，会重置计时器
    /// </summary>
    /// <param name="is高飞"></param>
    public void F_强制改变飞行状态(bool is高飞)
    {
        _飞_高 = is高飞;
        // Writing the field directly skips the threshold check, so zeroing it cannot cause a
        // second flip.
        _mMoveTimer = 0;
    }
}
public class EnemyState_青蝠_受击 : EnemyState_狼剑客_受击
{
    public override void OnExit()
    {
        _Ani.Play("飞_低");
    }
}
public class EnemyState_青蝠_站立 : EnemyState_狼剑客
{
    EnemyAI_青蝠 _Mono青蝠;
    public override EnemyState_Base Init(Enemy_StateData_Base data)
    {
        base.Init(data);
        _Mono青蝠 = (EnemyAI_青蝠)data._Mono;
        return this;
    }
    public override void OnEnter()
    {
        _Rb2D.velocity = Vector2.zero;
        _Timer = Random.Range(_Data._站立时间_x, _Data._站立时间_y);
        // The full stand time is charged at entry, so a flip can happen here, before the animator
        // bool below reads the flag.
        _Mono青蝠._MoveTimer = _Mono青蝠._MoveTimer + _Timer;
        _Ani.SetBool("飞_高", _Mono青蝠._飞_高);
    }
    public override void OnExit() { }
    public override void OnUpdate()
    {
        _Timer -= Time.deltaTime;
        //检测视野
        if (_Data._视野范围有敌人)
        {
            ChangeState(EnemyStateName_Type.追击);
        }
        if (_Timer <= 0)
        {
            ChangeState(EnemyStateName_Type.散步);
        }
    }
}
/// <summary>
/// Each entry flies toward a new target for a fixed 0.5 s and then re-enters itself. Because count
/// lives on the reused instance, the fifth entry leads to stand and resets it, while leaving for
/// chase keeps it.
/// </summary>
public class EnemyState_青蝠_散步 : EnemyState_狼剑客
{
    private float _Speed = 2;
    private Vector2 _targetPos, _StartPos;
    private Vector2 _DirSpeed;
    protected float _间隔 = 0.5f;
    private int count;
    EnemyAI_青蝠 _Mono青蝠;
    public override EnemyState_Base Init(Enemy_StateData_Base data)
    {
        base.Init(data);
        _Mono青蝠 = (EnemyAI_青蝠)data._Mono;
        return this;
    }
    public override void OnEnter()
    {
        _StartPos = _Mono.transform.position;
        if (_Mono组件._C_活动范围 != null)
        {
            _targetPos = _Mono组件._C_活动范围.F_得到范围内随机点();
        }
        else
        {
            // Without an activity area, the target lies within 4 units of _Data._StartPos and at
            // most 1 unit off vertically.
            var rnd = Random.insideUnitCircle * 4;
            rnd.y = rnd.y / 4;
            _targetPos = _Data._StartPos + rnd;
        }

        float scale = Mathf.Abs(_Mono.transform.localScale.x);
        _Mono.F_判断撞墙次数是否增加(_StartPos, _targetPos, out Vector2 dir);
        _Mono.transform.localScale = new Vector3(dir.x > 0 ? scale : -scale, scale, scale);
        _DirSpeed = dir * _Speed;

        _Mono组件._Tsf_移动目标.transform.position = _targetPos;
        _Rb2D.velocity = Vector2.zero;
        _Timer = _间隔;
        _Mono青蝠._MoveTimer = _Mono青蝠._MoveTimer + _Timer;
        count++;
        _Ani.SetBool("飞_高", _Mono青蝠._飞_高);
    }
    public override void OnExit()
    {
    }
    public override void OnUpdate()
    {
        _Timer -= Time.deltaTime;
        // This blends toward the target velocity instead of setting it. At 60 frames per second
        // the factor is about 0.18 per frame.
        _Rb2D.velocity = Vector2.Lerp(_Rb2D.velocity, _DirSpeed, Time.deltaTime * 10.9f);
        //检测视野
        if (_Data._视野范围有敌人)
        {
            ChangeState(EnemyStateName_Type.追击);
        }
        if (_Timer < 0)
        {
            if (count >= 5)
            {
                count = 0;
                ChangeState(EnemyStateName_Type.站立);
            }
            else
            {
                ChangeState(EnemyStateName_Type.散步);
            }
        }
    }
}
public class EnemyState_青蝠_追击 : EnemyState_石苍苍_追击
{
    EnemyAI_青蝠 _Mono青蝠;
    public override EnemyState_Base Init(Enemy_StateData_Base data)
    {
        base.Init(data);
        _Mono青蝠 = (EnemyAI_青蝠)data._Mono;
        return this;
    }
    public override void OnEnter()
    {
        // Seeing the target resets the lost-sight budget to 5, and each re-entry without sight
        // spends _间隔 of it.
        if (_Data._视野范围有敌人)
        {
            _脱离视野后追击Time = 5;
        }
        else
        {
            _脱离视野后追击Time -= _间隔;
        }

        _累计追击判定次数++;
        _StartPos = _Mono.transform.position;
        //得到目标方向
        var 追击位置 = (Vector2)_Data._Pos_追击目标位置;
        // The goal sits 1 to 3 units short of the chase position on the bat's own side, with up to
        // 0.5 units of vertical jitter. With the target at x 10 and the bat at x 4, the goal lands
        // between x 7 and 9.
        _targetPos = 追击位置 + new Vector2((追击位置.x < _StartPos.x ? 1 : -1) * Random.Range(1f, 3f), Random.Range(-0.5f, 0.5f));
        float scale = Mathf.Abs(_Mono.transform.localScale.x);
        _Mono.transform.localScale = new Vector3(追击位置.x > _StartPos.x ? scale : -scale, scale, scale);
        _Mono.F_判断撞墙次数是否增加(_StartPos, _targetPos, out Vector2 dir);
        _DirSpeed = dir * _Speed;
        _Mono组件._Tsf_移动目标.transform.position = _targetPos;
        _Timer = _间隔;
        _Mono青蝠._MoveTimer = _Mono青蝠._MoveTimer + _Timer;
        Debug.LogError($"_Mono青蝠._飞_高>>{_Mono青蝠._飞_高}");
        _Ani.SetBool("飞_高", _Mono青蝠._飞_高);
    }
}
public class EnemyState_青蝠_攻击 : EnemyState_狼剑客
{
    public override EnemyState_Base Init(Enemy_StateData_Base data)
    {
        base.Init(data);
        _Mono青蝠 = (EnemyAI_青蝠)data._Mono;
        return this;
    }
    EnemyAI_青蝠 _Mono青蝠;
    private Vector2 _目标位置;
    private Vector2 _攻击方向;
    private Coroutine _Cor_攻击;
    private Coroutine _Cor_攻击子;
    public override void OnEnter()
    {
        _Rb2D.velocity = Vector2.zero;
        if (_Cor_攻击 != null)
        {
            _Data._Mono组件.StopCoroutine(_Cor_攻击);
        }
        _Mono组件._C_攻击判断._伤害 = _Mono._Data._Atk;
        _Cor_攻击 = _Data._Mono组件.StartCoroutine(F_攻击());
    }
    IEnumerator F_攻击()
    {
        var random = Random.value;
        // The flag is read once at the start, so flips during the pattern do not change the
        // choice.
        if (_Mono青蝠._飞_高)
        {
            _Cor_攻击子 = _Data._Mono组件.StartCoroutine(Cor_攻击_2());
            yield return _Cor_攻击子;
        }
        else
        {
            _Cor_攻击子 = _Data._Mono组件.StartCoroutine(Cor_攻击_1());
            yield return _Cor_攻击子;
        }
        _Ani.Play("飞_低");

        _Mono.ChangeState(EnemyStateName_Type.站立);
    }
    public override void OnExit()
    {
        // Both handles are stopped because stopping the outer coroutine does not stop the pattern
        // it started separately.
        if (_Cor_攻击 != null)
        {
            _Data._Mono组件.StopCoroutine(_Cor_攻击);
            _Cor_攻击 = null;
        }
        if (_Cor_攻击子 != null)
        {
            _Data._Mono组件.StopCoroutine(_Cor_攻击子);
            _Cor_攻击子 = null;
        }
        _Rb2D.drag = _Data._StartDrag;
        Physics2D.IgnoreLayerCollision(6, 3, false);
    }
    private protected void F_更新攻击方向()
    {
        _目标位置 = _Data._Pos_追击目标位置;
        var pos = (Vector2)_Mono.transform.position;
        _攻击方向 = (_目标位置 - pos).normalized;
        float scale = Mathf.Abs(_Mono.transform.localScale.x);
        _Mono.transform.localScale = new Vector3(_攻击方向.x > 0 ? scale : -scale, scale, scale);
    }

    public override void OnUpdate()
    {
    }
    /// <summary>
    /// The low pattern is a 0.3 s wind-up, a dash at speed 20, a second dash 0.62 s later, then
    /// 0.42 s of recovery. The re-aim right after the first dash fixes the second dash's direction
    /// 0.62 s before it fires.
    /// </summary>
    IEnumerator Cor_攻击_1()
    {
        F_更新攻击方向();
        _Ani.Play("攻击_1");
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.3f));
        _Rb2D.velocity = _攻击方向 * 20;
        F_更新攻击方向();
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.62f));
        _Rb2D.velocity = _攻击方向 * 20;
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.42f));
    }

    /// <summary>
    /// The high pattern is a 0.5 s wind-up and one aim, then five 0.1 s pulses that reset the
    /// velocity to speed 15 in that direction. The final call brings the bat low, restores player
    /// collision and zeroes the timer.
    /// </summary>
    IEnumerator Cor_攻击_2()
    {
        F_更新攻击方向();
        _Ani.Play("攻击_2");
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.5f));
        F_更新攻击方向();
        for (int i = 0; i < 5; i++)
        {
            _Rb2D.velocity = _攻击方向 * 15;
            yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.1f));

        }
        _Mono青蝠.F_强制改变飞行状态(false);
    }
}

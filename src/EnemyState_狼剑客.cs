/*
 * Defines the shared base for these enemy states and a set of default states. Stand and wander
 * alternate on timers, and both switch to chase when the view check reports a target. Attack
 * returns to chase after its animation length, and hit returns to stand after 0.3 s. The other
 * enemies derive their states from the abstract base, and EnemyState_青蝠_受击 extends the hit state.
 */
using System.Collections;
using UnityEngine;

public abstract class EnemyState_狼剑客 : EnemyState_Base
{
    protected EnemyState_狼剑客() { }
}
public class EnemyState_狼剑客_受击 : EnemyState_狼剑客
{

    public override void OnEnter()
    {
        _Ani.Play("受击");
        // Knockback is horizontal and away from the hit point, scaled by _BeAttack_击退力度. With the
        // enemy at x 5 and the hit at x 3, the direction is +1.
        _Rb2D.velocity = new Vector2(_Mono.transform.position.x > _Mono._BeAttack_Pos.x ? 1 : -1, 0) * _Mono._BeAttack_击退力度;
        float scale = Mathf.Abs(_Mono.transform.localScale.x);
        // Faces toward the attacker, opposite to the knockback.
        _Mono.transform.localScale = new Vector3(_Mono._BeAttack_Pos.x > _Mono.transform.position.x ? scale : -scale, scale, scale);
        _Timer = 0.3f;
    }

    public override void OnExit() { }

    public override void OnUpdate()
    {
        _Timer -= Time.deltaTime;
        if (_Timer <= 0)
        {
            _Mono.ChangeState(EnemyStateName_Type.站立);
        }
    }
}
public class EnemyState_狼剑客_攻击 : EnemyState_狼剑客
{
    /// <summary>
    /// 声明动作过程中使用的协程
    /// </summary>
    private Coroutine _Cor_动作中向前力;
    private bool is朝向右边;
    public override void OnEnter()
    {   
        // 计算攻击方向
        Vector2 currentPosition = _Mono.transform.position;
        Vector2 targetPosition = _Data._Pos_追击目标位置;
        // The direction is captured at entry, so the lunge goes toward where the target was when
        // the attack began.
        is朝向右边= targetPosition.x > currentPosition.x;

        if (_Cor_动作中向前力 != null)
        {
            _Mono.StopCoroutine(_Cor_动作中向前力);
        }
        _Cor_动作中向前力 = _Mono.StartCoroutine(Cor_动作中向前力());

        _Ani.Play("攻击");
        // The state lasts as long as the recorded length of the attack animation.
        _Timer = _Data._Dict_Anis_name_time["攻击"];
    }
    public override void OnExit()
    {
        if (_Cor_动作中向前力 != null)
        {
            _Mono.StopCoroutine(_Cor_动作中向前力);
            _Cor_动作中向前力 = null;
        }
    }
    /// <summary>
    /// 延时进行向前的力，使得攻击出现向前突然伸出的效果
    /// </summary>
    IEnumerator Cor_动作中向前力()
    {   
        _Rb2D.velocity = Vector2.zero;
        float time = 0; 
        // Only unfrozen time counts, so while _Is被定 holds, the 0.51 s wind-up is paused rather
        // than skipped.
        while(time < 0.51f)
        {
            if(!_Mono._Is被定)
            {
                time += Time.deltaTime; 
            }
            yield return null;
        }
        // Lunges at horizontal speed 10 in the captured direction.
        _Rb2D.velocity = new Vector2((is朝向右边 ? 1: -1) * 10, 0);
        float scale = Mathf.Abs(_Mono.transform.localScale.x);
        _Mono.transform.localScale = new Vector3(is朝向右边 ? scale : -scale, scale, scale);
    }
    public override void OnUpdate()
    {
        _Timer -= Time.deltaTime;
        if (_Timer <= 0)
        {
            _Mono.ChangeState(EnemyStateName_Type.追击);
        }
    }
}

public class EnemyState_狼剑客_散步 : EnemyState_狼剑客
{
    private float _Speed = 2;
    private Vector2 _targetPos, _StartPos;
    private Vector2 _DirSpeed;
    public override void OnEnter()
    {
        _StartPos = _Mono.transform.position; 
        float scale = Mathf.Abs(_Mono.transform.localScale.x);

        if(_Mono._开启游荡模式)
        {
            _Ani.Play("移动");
            if (_Mono组件._C_活动范围 != null)
            {
                _targetPos = _Mono组件._C_活动范围.F_得到范围内随机点();
            }
            else
            {
                var rnd = Random.insideUnitCircle * 4;
                rnd.y = rnd.y / 4;
                _targetPos = _Data._StartPos + rnd;
            }
            // The timer holds the distance, and OnUpdate subtracts deltaTime times _Speed, so it
            // runs out after the travel time. For example, 6 units at speed 2 take 3 s.
            _Timer = Vector2.Distance(_targetPos, _StartPos);
            _DirSpeed = (_targetPos - _StartPos).normalized * _Speed;
            _Mono.transform.localScale = new Vector3(_DirSpeed.x > 0 ? scale : -scale, scale, scale);
            _Mono组件._Tsf_移动目标.transform.position = _targetPos;
        }
        else
        {
            // Without wander mode the enemy walks back to _Data._StartPos. Within 0.5 units it
            // goes straight to stand and returns before playing the move animation.
            _targetPos = _Data._StartPos;
            _Timer =  Vector2.Distance(_targetPos, _StartPos);
            if(_Timer < 0.5f)
            {
                this.ChangeState(EnemyStateName_Type.站立);
                return;
            }
            else
            {
                _Ani.Play("移动");
                _DirSpeed = (_targetPos - _StartPos).normalized * _Speed;
                _Mono.transform.localScale = new Vector3(_DirSpeed.x > 0 ? scale : -scale, scale, scale);
                _Mono组件._Tsf_移动目标.transform.position = _targetPos;
            }
        }

    }
    public override void OnExit()
    {
    }
    public override void OnUpdate()
    {
        _Timer -= Time.deltaTime * _Speed;
        _Rb2D.velocity = _DirSpeed;
        //检测视野
        if (_Data._视野范围有敌人)
        {
            ChangeState(EnemyStateName_Type.追击);
        }
        if (_Timer < 0)
        {
            ChangeState(EnemyStateName_Type.站立);
        }
    }
}
public class EnemyState_狼剑客_死亡 : EnemyState_狼剑客
{
    public override void OnEnter()
    {
        _Data._Is死亡 = true;
        _Data.F_设置UI血量(1, 1, false);
        // F_死亡 receives the last hit position.
        _Mono组件.F_死亡(_Mono._BeAttack_Pos);
    }
    public override void OnExit() { }
    public override void OnUpdate() { }
}
public class EnemyState_狼剑客_站立 : EnemyState_狼剑客
{
    public override void OnEnter()
    {
        _Ani.Play("站立");
        _Rb2D.velocity = Vector2.zero;
        _Timer = Random.Range(_Data._站立时间_x, _Data._站立时间_y);
        // Without wander mode, the original scale, and with it the facing, is restored.
        if(! _Mono._开启游荡模式 )
        {
            _Mono.transform.localScale = _Data._StartScale;
        }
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
            _Timer = Random.Range(_Data._站立时间_x, _Data._站立时间_y);
            ChangeState(EnemyStateName_Type.散步);
        }
    }
}

/*
 * EnemyAI_小呱呱 is an enemy that moves in short hops. Each state sets a velocity and a timer on
 * entry and switches state when the timer expires. 站立 waits a random time and then goes to 追击 if
 * an enemy is in view, or to 散步 otherwise. 散步 and 追击 are single hops that return to 站立, and 追击 can
 * turn into 攻击. 攻击 lunges after a delay. 受击 knocks the body back for 0.3 s, and 死亡 slides,
 * flickers and deactivates the object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using BELTELIO;

public class EnemyAI_小呱呱 : EnemyAI_Base
{
    bool _已经进入初始化;
    public override void Init()
    {
        // The guard makes Init idempotent, so repeated calls do not register states again.
        if (_已经进入初始化)
        {
            Debug.Log(this.name + ">>已经初始化！");
            return;
        }
        _已经进入初始化 = true;

        _FSM.AddState(EnemyStateName_Type.站立, new EnemyState_小呱呱_站立().Init(_Data));
        _FSM.AddState(EnemyStateName_Type.散步, new EnemyState_小呱呱_散步().Init(_Data));
        _FSM.AddState(EnemyStateName_Type.追击, new EnemyState_小呱呱_追击().Init(_Data));
        _FSM.AddState(EnemyStateName_Type.攻击, new EnemyState_小呱呱_攻击().Init(_Data));
        _FSM.AddState(EnemyStateName_Type.受击, new EnemyState_小呱呱_受击().Init(_Data));
        _FSM.AddState(EnemyStateName_Type.死亡, new EnemyState_小呱呱_死亡().Init(_Data));
    }

    public void F_Ani_Play_AudioC_小呱呱攻击()
    {
        AudioManager.Instance.F_Play_SFX_小呱呱攻击();
    }
}

public abstract class EnemyState_小呱呱 : EnemyState_Base
{

}

public class EnemyState_小呱呱_受击 : EnemyState_小呱呱
{

    public override void OnEnter()
    {
        _Ani.Play("受击");
        _Rb2D.velocity = new Vector2(_Mono.transform.position.x > _Mono._BeAttack_Pos.x ? 1 : -1, 0) * _Mono._BeAttack_击退力度;
        float scale = Mathf.Abs(_Mono.transform.localScale.x);
        // Faces the attacker while keeping the current scale magnitude. Only the sign of x
        // changes.
        _Mono.transform.localScale = new Vector3(_Mono._BeAttack_Pos.x > _Mono.transform.position.x ? scale : -scale, scale, scale);
        _Timer = 0.3f;
    }

    public override void OnExit()
    {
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

public class EnemyState_小呱呱_攻击 : EnemyState_小呱呱
{
    Coroutine _Cor_动作中向前力;
    bool is朝向右边;
    public override void OnEnter()
    {
        // Damage is reset to _Atk on each attack because the death state raises it.
        _Mono组件._C_攻击判断._伤害 = _Data._Atk;
        Vector2 mon_pos = _Mono.transform.position;
        Vector2 target_pos = _Data._Pos_追击目标位置;
        // The side is fixed at entry, so the lunge keeps this direction even if the target moves
        // during the wind-up.
        is朝向右边 = target_pos.x > mon_pos.x;
        //延迟协程实现添加向前力
        if (_Cor_动作中向前力 != null)
            _Mono.StopCoroutine(_Cor_动作中向前力);
        _Cor_动作中向前力 = _Mono.StartCoroutine(Cor_动作中向前力());
        _Ani.Play("攻击");
        // The state ends after the "攻击" animation time and returns to 站立.
        _Timer = _Data._Dict_Anis_name_time["攻击"];
    }

    public override void OnExit()
    {
        // Stopping the coroutine keeps a pending lunge from firing after the state has changed.
        if (_Cor_动作中向前力 != null)
        {
            _Mono.StopCoroutine(_Cor_动作中向前力);
            _Cor_动作中向前力 = null;
        }
    }

    IEnumerator Cor_动作中向前力()
    {

        _Rb2D.velocity = Vector2.zero;
        float time = 0;
        // Time advances only while _Is被定 is false, so being frozen delays the lunge.
        while (time < 0.22f)//动作中某个时间添加向前的力
        {
            if (_Mono._Is被定 == false)
                time += Time.deltaTime;
            yield return null;
        }
        _Rb2D.velocity = new Vector2((is朝向右边 ? 1 : -1) * 8, 0);
        float scale = Mathf.Abs(_Mono.transform.localScale.x);
        _Mono.transform.localScale = new Vector3(is朝向右边 ? scale : -scale, scale, scale);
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

public class EnemyState_小呱呱_散步 : EnemyState_小呱呱
{
    Vector2 _targetPos, _StartPos, _DirSpeed;
    public override void OnEnter()
    {
        _Ani.Play("跳跃");
        _StartPos = _Mono.transform.position;
        if (_Mono组件._C_活动范围 != null)
        {
            // Uses a random point inside the activity area if there is one. Otherwise it picks a
            // point within radius 4 of the spawn position, with y squashed by 4, so (2, 2) becomes
            // (2, 0.5).
            _targetPos = _Mono组件._C_活动范围.F_得到范围内随机点();
        }
        else
        {
            Vector2 offset = Random.insideUnitCircle * 4;
            offset.y /= 4;
            _targetPos = _Data._StartPos + offset;
        }
        float scale = Mathf.Abs(_Mono.transform.localScale.x);
        _Timer = 0.3f;
        _DirSpeed = (_targetPos - _StartPos).normalized;
        _Mono.transform.localScale = new Vector3(_DirSpeed.x > 0 ? scale : -scale, scale, scale);
        // A hop at 6 units per second for 0.3 s covers about 1.8 units, so the body heads toward
        // _targetPos without necessarily reaching it.
        _Rb2D.velocity = _DirSpeed * 6;
        _Mono组件._Tsf_移动目标.transform.position = _targetPos;
    }

    public override void OnExit()
    {
    }

    public override void OnUpdate()
    {
        _Timer -= Time.deltaTime;

        if (_Timer < 0)
        {
            _Mono.ChangeState(EnemyStateName_Type.站立);
        }
    }

}

public class EnemyState_小呱呱_死亡 : EnemyState_小呱呱
{
    public override void OnEnter()
    {
        // Sets the dead flag and hides the HP bar before the coroutine starts. Damage rises to
        // five times _Atk while the body is dying.
        _Data._Is死亡 = true;
        _Data.F_设置UI血量(1, 1, false);
        _Mono.StartCoroutine(Cor_死亡());
        _Mono组件._C_攻击判断._伤害 = _Data._Atk * 5;

    }

    IEnumerator Cor_死亡()
    {
        _Ani.Play("受击");
        // Slides at 3 along x, away from the hit position, for 0.5 s before the final death.
        _Rb2D.velocity = 3 * new Vector2(_Mono.transform.position.x - _Mono._BeAttack_Pos.x, 0).normalized;
        float scale = Mathf.Abs(_Mono.transform.localScale.x);
        _Mono.transform.localScale = new Vector3(_Mono._BeAttack_Pos.x > _Mono.transform.position.x ? scale : -scale, scale, scale);
        yield return new WaitForSeconds(0.5f);
        //彻底死亡
        _Mono组件._Co2D_自身碰撞器.enabled = false;
        _Mono组件._Rb2D.velocity = Vector2.zero;
        _Mono组件._Ani.Play("死亡");
        // One WaitForSeconds object is reused, so each of the 5 blink cycles is 0.1 s hidden plus
        // 0.1 s shown, 1 s in total before deactivation.
        WaitForSeconds _ = new(0.1f);
        for (int i = 0; i < 5; i++)
        {
            _Mono组件._SR_Model.SetAlpha(0);
            _Mono组件._SR_影子.SetAlpha(0);
            yield return _;
            _Mono组件._SR_Model.SetAlpha(1);
            _Mono组件._SR_影子.SetAlpha(1);
            yield return _;
        }
        _Mono.gameObject.SetActive(false);
    }

    public override void OnExit()
    {
    }

    public override void OnUpdate()
    {
    }

}

public class EnemyState_小呱呱_站立 : EnemyState_小呱呱
{
    float _MaxTimer, _MaxTimer2;
    public override void OnEnter()
    {
        _Ani.Play("站立");
        _Rb2D.velocity = Vector2.zero;
        // The idle time falls between 0.3 and 2.8 s. The chase check can fire earlier, after 0.25
        // to 0.45 s.
        _MaxTimer = 0.3f + Random.value * 2.5f;
        _MaxTimer2 = Random.Range(0.25f, 0.45f);
        _Timer = 0;
    }

    public override void OnExit()
    {
    }

    public override void OnUpdate()
    {
        _Timer += Time.deltaTime;

        // The chase check runs before the timeout, so a visible enemy takes priority once
        // _MaxTimer2 has passed.
        if (_Data._视野范围有敌人 && _Timer >= _MaxTimer2)
        {
            ChangeState(EnemyStateName_Type.追击);
        }

        if (_Timer >= _MaxTimer) //结束此状态
        {
            ChangeState(EnemyStateName_Type.散步);
        }
    }

}

public class EnemyState_小呱呱_追击 : EnemyState_小呱呱
{
    Vector2 _targetPos, _StartPos;
    public override void OnEnter()
    {
        // Returns to 站立 at once if no enemy is in view, and skips the hop.
        if (_Data._视野范围有敌人 == false)
        {
            _Mono.ChangeState(EnemyStateName_Type.站立);
            return;
        }
        _Ani.Play("站立");
        _Ani.Play("跳跃");
        _StartPos = _Mono.transform.position;

        Vector2 pos = _Data._Pos_追击目标位置;


        // The landing point is 1 to 3 units from the target on the start side, with a y jitter of
        // ±0.5. For example, a target at x = 10 and a start at x = 4 give a landing x between 7
        // and 9.
        _targetPos = pos + new Vector2((pos.x < _StartPos.x ? 1 : -1) * Random.Range(1f, 3f), Random.Range(-0.5f, 0.5f));

        float scale = Mathf.Abs(_Mono.transform.localScale.x);

        // The hop direction is the out value of F_判断撞墙次数是否增加, and both facing and velocity use it.
        _Mono.F_判断撞墙次数是否增加(_StartPos, _targetPos, out Vector2 dir);
        _Mono.transform.localScale = new Vector3(dir.x > 0 ? scale : -scale, scale, scale);

        _Timer = 0.35f;
        _Rb2D.velocity = dir * 8;
        _Mono组件._Tsf_移动目标.transform.position = _targetPos;
    }

    public override void OnExit()
    {
    }

    public override void OnUpdate()
    {
        _Timer -= Time.deltaTime;

        if (_Timer < 0)
        {
            // After the 0.35 s hop, there is a 45% chance to attack if an enemy is in attack
            // range. Otherwise the body returns to 站立.
            if (_Data._攻击范围有敌人 && Random.value < 0.45f)
            {
                _Mono.ChangeState(EnemyStateName_Type.攻击);

                return;
            }
            _Mono.ChangeState(EnemyStateName_Type.站立);
        }
    }
}

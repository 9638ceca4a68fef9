/*
 * Runs a ranged enemy that alternates between hovering and firing projectiles at the player, and a
 * scene event sends it to its death state. Init hides the HP display, registers four states,
 * enters stand and subscribes F_飞机大战. OnDestroy unsubscribes the same handler and removes the HP
 * display. Stand waits a random time, and attack fires once, then returns to stand after the
 * recorded length of its animation.
 */
using System.Collections;
using BELTELIO;
using UnityEngine;

public class EnemyAI_青蝠_飞机 : EnemyAI_狼剑客
{
    protected override void OnDestroy()
    {
        BELTELIO_MonoSingleton<BELTELIO_EventManager>.Instance.UnSubscribe(EventArgs_特殊场景._EventID, F_飞机大战);
        if (_Data._UI_HP != null)
        {
            Destroy(_Data._UI_HP.gameObject);
        }
    }
    public override void Init()
    {
        if (_已经进入初始化)
        {
            Debug.Log(this.name + ">>已经初始化！");
            return;
        }
        _已经进入初始化 = true;
        var data = _Data;
        _Data._UI_HP._可见性 = false;
        // 攻击状态只能进行远攻
        _FSM.AddState(EnemyStateName_Type.站立, new EnemyState_青蝠_飞机_站立().Init(_Data));
        _FSM.AddState(EnemyStateName_Type.受击, new EnemyState_青蝠_飞机_受击().Init(_Data));
        _FSM.AddState(EnemyStateName_Type.攻击, new EnemyState_青蝠_飞机_攻击().Init(_Data));
        _FSM.AddState(EnemyStateName_Type.死亡, new EnemyState_青蝠_飞机_死亡().Init(_Data));

        _FSM.ChangeState(EnemyStateName_Type.站立);
        BELTELIO_MonoSingleton<BELTELIO_EventManager>.Instance.Subscribe(EventArgs_特殊场景._EventID, F_飞机大战);
    }


    public void F_飞机大战(BELTELIO_EventArgs args)
    {
        // Only an event whose _是进入 is false sends the enemy to death, so entry events are ignored.
        if (!(args as EventArgs_特殊场景)._是进入)
        {
            _FSM.ChangeState(EnemyStateName_Type.死亡);
        }
    }
}
public class EnemyState_青蝠_飞机_站立 : EnemyState_狼剑客
{
    public override void OnEnter()
    {
        _Ani.Play("飞_低_悬浮");
        _Rb2D.velocity = Vector2.zero;
        // The pause between shots uses the _追击时间 range, not a stand range.
        _Timer = Random.Range(_Data._追击时间_x, _Data._追击时间_y);
    }

    public override void OnExit() { }

    public override void OnUpdate()
    {
        _Timer -= Time.deltaTime;
        if (_Timer <= 0)
        {
            ChangeState(EnemyStateName_Type.攻击);
        }
    }
}
public class EnemyState_青蝠_飞机_散步 : EnemyState_狼剑客 { }
public class EnemyState_青蝠_飞机_受击 : EnemyState_狼剑客
{
    public override void OnEnter()
    {
        _Ani.Play("受击");
        // This sets an absolute scale of (-1,1,1), replacing any previous magnitude.
        _Mono.transform.localScale = new Vector3(-1, 1, 1);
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

public class EnemyState_青蝠_飞机_攻击 : EnemyState_狼剑客
{
    private Coroutine _Cor_攻击控制;
    public override void OnEnter()
    {
        _Ani.Play("远程攻击");
        _Rb2D.velocity = Vector2.zero;
        _Timer = _Data._Dict_Anis_name_time["远程攻击"];
        // The coroutine is started on _Mono so that OnExit can stop it on the same component.
        // Leaving within 0.35 s cancels the shot.
        _Cor_攻击控制 = _Mono.StartCoroutine(Cor_攻击控制());
    }


    public override void OnExit()
    {
        if (_Cor_攻击控制 != null)
        {
            _Mono.StopCoroutine(_Cor_攻击控制);
            _Cor_攻击控制 = null;
        }
    }

    public override void OnUpdate()
    {
        _Timer -= Time.deltaTime;
        // Turns to face the player each frame, using unit scale.
        _Mono.transform.localScale = new Vector3(GameManager.Instance._PC.transform.position.x > _Mono.transform.position.x ? 1 : -1, 1, 1);
        if (_Timer <= 0)
        {
            _Mono.ChangeState(EnemyStateName_Type.站立);
        }
    }
    IEnumerator Cor_攻击控制()
    {

        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.35f));
        F_发射弓箭();
    }
    void F_发射弓箭()
    {
        AudioManager.Instance.F_Play_SFX_投掷();
        var 弓箭预制体 = Object.Instantiate(_Mono组件._弓箭Prefab, _Mono.transform.position, Quaternion.identity);
        // Aims along the normalized vector from this enemy to the player at the moment of firing.
        弓箭预制体.F_Init((GameManager.Instance._PC.transform.position - _Mono.transform.position).normalized, _Mono._Data._Atk);
    }
}
public class EnemyState_青蝠_飞机_死亡 : EnemyState_狼剑客
{
    public override void OnEnter()
    {
        _Ani.Play("倒地");
        _Data._Is死亡 = true;
        _Data.F_设置UI血量(1, 1, false);

        _Mono组件._Co2D_自身碰撞器.enabled = false;
        // With its collider disabled and a gravity scale of 5 the body falls, and the object is
        // destroyed 5 s later.
        _Mono组件._Rb2D.gravityScale = 5;
        Object.Destroy(_Mono组件.gameObject, 5);
    }
}

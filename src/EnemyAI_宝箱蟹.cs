/*
 * EnemyAI_宝箱蟹 is an enemy that stays still in 站立 until the player opens it with the interact key,
 * and then it fights. F_显示 keeps it hidden once MyDataManager reports its ID as opened, and the
 * death state sets that flag. Init registers five states, with no 追击, and sets up one interact
 * prompt that LateUpdate keeps at the HP anchor. Unity's collision and trigger callbacks are
 * forwarded to the current state, so each state decides how to react. The flow is 站立 → 攻击 → 散步,
 * which wanders and bounces until an object on layer 3 enters the trigger and leads back to 攻击. 受击
 * also leads to 攻击.
 */
using UnityEngine;
using BELTELIO;

public class EnemyAI_宝箱蟹 : EnemyAI_Base
{
    protected bool _已经进入初始化;
    /// <summary>
    /// The camp is fixed at 3, and the setter never stores a value.
    /// </summary>
    public override int _阵营 { get => 3; set => Debug.LogError(6666); }


    [Header("和宝箱一直即可.用于记录宝箱蟹是否击败,可以用场景(id+编号)(205+01=20501)的形式记录")]
    public int _宝箱蟹ID = 114514;
    public float _移动速度 = 5;
    [HideInInspector]
    public ItemUI_交互 _ItemUI_交互键;
    [HideInInspector]
    public Vector2 _Dir;

    public Collider2D _伤害区域;

    public override void F_显示()
    {
        if (MyDataManager.Instance.F_判断宝箱已开启_新(_宝箱蟹ID))
            return;
        base.F_显示();
    }

    public override void Init()
    {
        if (_已经进入初始化)
        {
            Debug.Log(this.name + ">>已经初始化！");
            return;
        }
        _Data._Mono组件._Rb2D.drag = 5;
        _已经进入初始化 = true;
        // The prompt starts hidden. It is positioned and labelled once here and shown only while
        // the player is in range during 站立.
        _ItemUI_交互键 = UIManager.Instance.F_Get_ItemUI_交互();
        _ItemUI_交互键._可见性 = false;
        _ItemUI_交互键.F_SetPos(_Data._Mono组件._Tsf_HP.position);
        _ItemUI_交互键.F_SetText("打开");

        _FSM.AddState(EnemyStateName_Type.站立, new EnemyState_宝箱蟹_站立().Init(_Data));
        _FSM.AddState(EnemyStateName_Type.散步, new EnemyState_宝箱蟹_散步().Init(_Data));
        _FSM.AddState(EnemyStateName_Type.攻击, new EnemyState_宝箱蟹_攻击().Init(_Data));
        _FSM.AddState(EnemyStateName_Type.受击, new EnemyState_宝箱蟹_受击().Init(_Data));
        _FSM.AddState(EnemyStateName_Type.死亡, new EnemyState_宝箱蟹_死亡().Init(_Data));
    }


    public override void BeAttack(AttackInfo attackInfo)
    {
        // Hits are ignored while the crab is in 站立, so it cannot be damaged before it is opened.
        if (_FSM.currStateName == EnemyStateName_Type.站立) return;
        base.BeAttack(attackInfo);
    }

    protected override void LateUpdate()
    {
        base.LateUpdate();
        // Repositions the prompt only while it is visible, so the hidden prompt costs no per-frame
        // work.
        if (_ItemUI_交互键._可见性)
            _ItemUI_交互键.F_SetPos(_Data._Mono组件._Tsf_HP.position);
    }

    /// <summary>
    /// The cast returns null for any state that is not an EnemyState_宝箱蟹. Every registered state
    /// derives from it, so each one receives these forwarded events.
    /// </summary>
    private void OnCollisionEnter2D(Collision2D collision)
    {
        ((_FSM?.currState as EnemyState_宝箱蟹)).OnCollisionEnter2D(collision);
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        ((_FSM?.currState as EnemyState_宝箱蟹)).OnTriggerEnter2D(collision);
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        ((_FSM?.currState as EnemyState_宝箱蟹)).OnTriggerExit2D(collision);
    }


    public void F_朝向玩家()
    {
        // Stores a unit vector from the crab toward the player. Later states read _Dir for facing
        // and for the lunge.
        _Dir = ((Vector2)(GameManager.Instance._PC.transform.position - transform.position)).normalized;
    }

    public void F_反方向移动()
    {
        // Rotates _Dir by a random integer from -25 to 24 through Rotate and then negates it, so
        // the crab heads roughly opposite to its last direction.
        _Dir = -_Dir.Rotate(UnityEngine.Random.Range(-25, 25));
    }
}

public class EnemyState_宝箱蟹_站立 : EnemyState_宝箱蟹
{
    public override void OnEnter()
    {
        _Data._UI_HP._可见性 = false;
        // Kinematic with zero velocity and layer 0 keeps the closed crab fixed in place until it
        // is opened.
        _Data._Mono组件._Rb2D.bodyType = RigidbodyType2D.Kinematic;
        _Data._Mono组件._Rb2D.velocity = Vector2.zero;
        _Ani.Play("站立");
        _Mono组件.gameObject.layer = 0;


    }

    public override void OnTriggerEnter2D(Collider2D collision)
    {
        // An object on layer 3 entering the trigger shows the prompt and subscribes F_开箱 to the
        // interact key. OnTriggerExit2D undoes both steps.
        if (collision.gameObject.layer == 3)
        {
            _Mono_宝箱蟹._ItemUI_交互键._可见性 = true;
            MyInputManager.Instance._Key_Down_交互 += F_开箱;
        }
    }

    public override void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.gameObject.layer == 3)
        {
            _Mono_宝箱蟹._ItemUI_交互键._可见性 = false;
            MyInputManager.Instance._Key_Down_交互 -= F_开箱;

        }
    }

    public override void OnExit()
    {
        _Mono组件.gameObject.layer = 6;
        // Unsubscribes again on exit so that leaving 站立 while the player is still inside does not
        // leave F_开箱 attached. It also restores layer 6 and a dynamic body.
        MyInputManager.Instance._Key_Down_交互 -= F_开箱;
        _Data._Mono组件._Rb2D.bodyType = RigidbodyType2D.Dynamic;
        _Mono_宝箱蟹._ItemUI_交互键._可见性 = false;
    }


    public void F_开箱()
    {
        // Aims at the player before switching, so that 攻击 faces the right way from its first
        // frame.
        _Mono_宝箱蟹.F_朝向玩家();
        ChangeState(EnemyStateName_Type.攻击);
    }


}

/// <summary>
/// The base state for all crab states. Init casts data._Mono to EnemyAI_宝箱蟹 once, so that states
/// reach crab-specific members without casting each frame. The explicit cast throws if the owner is
/// a different type. The three collision handlers do nothing unless a state overrides them.
/// </summary>
public abstract class EnemyState_宝箱蟹 : EnemyState_Base
{
    public EnemyAI_宝箱蟹 _Mono_宝箱蟹;

    public virtual void OnCollisionEnter2D(Collision2D collision)
    {
    }

    public virtual void OnTriggerEnter2D(Collider2D collision)
    {
    }

    public virtual void OnTriggerExit2D(Collider2D collision)
    {
    }
    public override EnemyState_Base Init(Enemy_StateData_Base data)
    {
        _Mono_宝箱蟹 = (EnemyAI_宝箱蟹)data._Mono;
        return base.Init(data);
    }
}

public class EnemyState_宝箱蟹_受击 : EnemyState_宝箱蟹
{

    public override void OnEnter()
    {
        _Ani.Play("受击");
        // Knockback runs along x, away from the hit position, at _BeAttack_击退力度. The sprite is
        // turned toward the attacker, and after 0.3 s the crab counterattacks.
        _Rb2D.velocity = new Vector2(_Mono.transform.position.x > _Mono._BeAttack_Pos.x ? 1 : -1, 0) * _Mono._BeAttack_击退力度;
        _Mono.transform.localScale = new Vector3(_Mono._BeAttack_Pos.x > _Mono.transform.position.x ? 1 : -1, 1, 1);
        _Timer = 0.3f;
    }

    public override void OnExit() => _Mono_宝箱蟹.F_朝向玩家();

    public override void OnUpdate()
    {
        _Timer -= Time.deltaTime;
        if (_Timer <= 0)
        {

            _Mono.ChangeState(EnemyStateName_Type.攻击);
        }
    }

}

public class EnemyState_宝箱蟹_死亡 : EnemyState_宝箱蟹
{
    public override void OnEnter()
    {
        // Marks the ID as opened, so F_显示 hides this crab on later visits.
        MyDataManager.Instance.F_打开宝箱_新(_Mono_宝箱蟹._宝箱蟹ID);
        _Data._Is死亡 = true;
        _Data._UI_HP._可见性 = false;
        _Mono组件.F_死亡(_Mono._BeAttack_Pos);
    }


    public override void OnExit()
    {
    }

    public override void OnUpdate()
    {
    }

}

public class EnemyState_宝箱蟹_散步 : EnemyState_宝箱蟹
{
    public override void OnEnter()
    {
        _Ani.Play("移动");
        _Mono_宝箱蟹.F_反方向移动();
        // Picks a random float between 2 and 4 seconds before the first turn.
        _Timer = UnityEngine.Random.Range(2f, 4);
        _Data._Mono.transform.localScale = new Vector3(_Mono_宝箱蟹._Dir.x < 0 ? 1 : -1, 1, 1);
    }

    public override void OnExit()
    {
    }

    public override void OnUpdate()
    {
        _Timer -= Time.deltaTime;
        if (_Timer < 0)
        {
            // When the timer runs out, the crab turns by 25 to 44 with a random sign, reverses,
            // and waits another 1.5 to 3.5 s.
            _Mono_宝箱蟹._Dir = -_Mono_宝箱蟹._Dir.Rotate(UnityEngine.Random.Range(25, 45) * (UnityEngine.Random.value < 0.5f ? 1 : -1));
            _Timer = UnityEngine.Random.Range(1.5f, 3.5f);
        }
        // Velocity is reapplied every frame, so each change to _Dir takes effect immediately.
        _Data._Mono组件._Rb2D.velocity = _Mono_宝箱蟹._Dir * _Mono_宝箱蟹._移动速度;
    }

    public override void OnCollisionEnter2D(Collision2D collision)
    {
        // Reflects _Dir off the first contact normal and adds jitter, so the crab bounces away
        // from walls at varied angles.
        Vector2 normal = collision.contacts[0].normal;
        _Mono_宝箱蟹._Dir = Vector2.Reflect(_Mono_宝箱蟹._Dir, normal);
        _Mono_宝箱蟹._Dir = _Mono_宝箱蟹._Dir.Rotate(UnityEngine.Random.Range(-25, 25));
        _Data._Mono.transform.localScale = new Vector3(_Mono_宝箱蟹._Dir.x < 0 ? 1 : -1, 1, 1);
    }


    public override void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.layer == 3)
            _Mono.ChangeState(EnemyStateName_Type.攻击);
    }

}

public class EnemyState_宝箱蟹_攻击 : EnemyState_宝箱蟹
{
    bool _IsOK_攻击冲击力;
    float _攻击冲击力Timer;
    public override void OnEnter()
    {
        _Mono_宝箱蟹.F_朝向玩家();
        _Data._Mono.transform.localScale = new Vector3(_Mono_宝箱蟹._Dir.x < 0 ? 1 : -1, 1, 1);
        _Ani.Play("攻击");
        // The state lasts as long as the "攻击" animation entry, and then it returns to 散步.
        _Timer = _Data._Dict_Anis_name_time["攻击"];
        _IsOK_攻击冲击力 = false;
        _攻击冲击力Timer = 0;
    }

    public override void OnExit()
    {
    }

    public override void OnUpdate()
    {
        _Timer -= Time.deltaTime;


        if (_IsOK_攻击冲击力 == false)
        {
            _攻击冲击力Timer += Time.deltaTime;
            // Applies a single horizontal lunge at 8 units per second, 0.15 s into the attack.
            // _IsOK_攻击冲击力 keeps it from firing again.
            if (_攻击冲击力Timer > 0.15f)
            {
                _IsOK_攻击冲击力 = true;
                _Rb2D.velocity = new Vector2((_Mono_宝箱蟹._Dir.x > 0 ? 1 : -1) * 8, 0);
            }
        }

        if (_Timer < 0)
        {
            _Mono.ChangeState(EnemyStateName_Type.散步);
        }
    }

}

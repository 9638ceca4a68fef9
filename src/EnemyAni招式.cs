/*
 * Aims the enemy at its chase target, flips its facing, sets damage from a move table, and sets or
 * steers rigidbody velocity. The aim helpers store _目标位置 and _攻击方向, which later velocity and
 * follow-movement calls read, so aiming must come first. Update keeps a stunned enemy still and
 * leaves velocity alone in 受击, 倒地 and 死亡. In any other state it eases velocity toward the aim
 * direction while follow movement is on.
 */
using BELTELIO;
using UnityEngine;

[RequireComponent(typeof(EnemyMono组件), typeof(EnemyAI_Base))]
public class EnemyAni招式 : MonoBehaviour
{
    private EnemyMono组件 _Mono组件;
    private Rigidbody2D _Rb2D;
    private EnemyAI_Base _MonoAI;

    public bool _跟随移动 { get; set; }
    public float _跟随移动Speed { get; set; }
    public float _Speed1 { get; set; }

    /// <summary>
    /// References are fetched in Start, and the other methods rely on them being set.
    /// </summary>
    void Start()
    {
        _Mono组件 = GetComponent<EnemyMono组件>();
        _Rb2D = _Mono组件._Rb2D;
        _MonoAI = GetComponent<EnemyAI_Base>();
    }

    public void Update()
    {
        // Stun is checked first, so velocity is zeroed even during hit or death states.
        if (_MonoAI._Is被定)
        {
            _Rb2D.velocity = Vector2.zero;
        }
        else if (_MonoAI._FSM.currStateName == EnemyStateName_Type.受击)
        {
            return;
        }
        else if (_MonoAI._FSM.currStateName == EnemyStateName_Type.倒地)
        {
            return;
        }
        else if (_MonoAI._FSM.currStateName == EnemyStateName_Type.死亡)
        {
            return;
        }
        else if (_跟随移动)
        {
            // At 60 fps the blend factor is about 0.18, so each frame closes roughly 18% of the
            // gap to direction × speed.
            _Rb2D.velocity = Vector2.Lerp(_Rb2D.velocity, _攻击方向 * _跟随移动Speed, Time.deltaTime * 10.9f);
        }
    }

    public Vector2 _目标位置 { get; private set; }
    public Vector2 _攻击方向 { get; private set; }

    //--F_Set：设置招式数值
    #region F_Set：设置招式数值
    public void F_招式_更新招式伤害(int 招式ID)
    {
        var 招式数值 = BELTELIO_MonoSingleton<MyDataManager>.Instance._SOData_Enemy.F_招式数值(招式ID);
        // Damage is the enemy's attack times the move's coefficient, and knockback comes straight
        // from the table.
        _Mono组件._C_攻击判断._伤害 = _MonoAI._Data._Atk * 招式数值._伤害系数;
        _Mono组件._C_攻击判断._击退力度 = 招式数值._击退力度;
    }

    public void F_招式_更新攻击方向()
    {
        _目标位置 = _MonoAI._Data._Pos_追击目标位置;
        var myPos = transform.position;
        // normalized yields zero when the target sits on the enemy, which leaves later velocities
        // at zero.
        _攻击方向 = (_目标位置 - (Vector2)myPos).normalized;
    }

    public void F_招式_补间点22更新攻击方向()
    {
        _目标位置 = _MonoAI._Data._Pos_追击目标位置;
        var myPos = transform.position;
        // Blends 22% toward the new aim without renormalizing, so the length can drop below 1 and
        // scale later velocities. Facing becomes -1 when x is exactly 0.
        _攻击方向 = Vector2.Lerp(_攻击方向, (_目标位置 - (Vector2)myPos).normalized, 0.22f);
        transform.localScale = new(_攻击方向.x > 0 ? 1 : -1, 1, 1);
    }

    public void F_招式_补间点44更新攻击方向()
    {
        _目标位置 = _MonoAI._Data._Pos_追击目标位置;
        var myPos = transform.position;
        // Works like the 0.22 version, but with a 44% blend.
        _攻击方向 = Vector2.Lerp(_攻击方向, (_目标位置 - (Vector2)myPos).normalized, 0.44f);
        transform.localScale = new(_攻击方向.x > 0 ? 1 : -1, 1, 1);
    }

    public void F_招式_更新攻击方向_同步朝向()
    {
        F_招式_更新攻击方向();
        transform.localScale = new(_攻击方向.x > 0 ? 1 : -1, 1, 1);
    }

    public void F_招式_设置刚体速度(float speed = 15)
    {
        _Speed1 = speed;
        _Rb2D.velocity = _攻击方向 * speed;
    }

    public void F_招式_更新攻击方向_同步朝向_设置刚体速度(float speed = 15)
    {
        F_招式_更新攻击方向_同步朝向();
        F_招式_设置刚体速度(speed);
    }

    public void F_招式_更新攻击方向_同步朝向_自动刚体速度_1(float time = 1f)
    {
        F_招式_更新攻击方向_同步朝向();

        // Time is clamped to 0.05 s to bound the division. Example: a distance of 10 and a time of
        // 0.5 give (10 + 2.5) / 0.5 = 25, aiming 2.5 units past the target.
        if (time < 0.05f) time = 0.05f;

        float dist = Vector2.Distance(_目标位置, transform.position) + 2.5f;

        float needSpeed = dist / time;

        F_招式_设置刚体速度(needSpeed);
    }

    public void F_招式_更新攻击方向_同步朝向_自动刚体速度_2(float time = 1f)
    {
        F_招式_更新攻击方向_同步朝向();

        if (time < 0.05f) time = 0.05f;

        // Stops 2.5 units short: a distance of 10 and a time of 0.5 give 15. Within 2.5 units the
        // speed turns negative and moves the enemy away.
        float dist = Vector2.Distance(_目标位置, transform.position) - 2.5f;

        float needSpeed = dist / time;

        F_招式_设置刚体速度(needSpeed);
    }

    public void F_招式_启动并设置跟随移动(float speed = 20)
    {
        _跟随移动 = true;
        _跟随移动Speed = speed;
    }

    public void F_招式_bool_设置跟随移动(int 开启跟随移动 = 1)
    {
        // Any nonzero value turns follow movement on.
        _跟随移动 = 开启跟随移动 != 0;
    }

    public void F_招式_设置层级(int Enum_移动状态)
    {
        // The integer is used directly as the layer index.
        gameObject.layer = Enum_移动状态;
    }

    public void F_招式_刚体惯性(float 刚体惯性)
    {
        // BeAttack and F_定身结束 later restore the starting drag.
        _Rb2D.drag = 刚体惯性;
    }

    public void F_招式_设置跟随移动速度(float speed = 20)
    {
        _跟随移动Speed = speed;
    }

    public void F_招式_设置跟随移动速度_根据距离加成(float speed = 20)
    {
        float dist = Vector2.Distance(_MonoAI._Data._Pos_追击目标位置, _MonoAI.transform.position);

        // Example: the default 20 at a distance of 15 becomes 25, and beyond 20 it becomes 32.
        // Within 10 it stays 20.
        if (dist > 20)
        {
            speed *= 1.6f;
        }
        else if (dist > 10)
        {
            speed *= 1.25f;
        }

        _跟随移动Speed = speed;
    }

    public void F_招式_切换状态(EnemyStateName_Type stateName = EnemyStateName_Type.站立)
    {
        _MonoAI.ChangeState(stateName);
    }
    #endregion
}

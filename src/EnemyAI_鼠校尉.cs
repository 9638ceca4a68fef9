/*
 * Gives the 狼剑客 enemy a frontal shield. The _Data property lazily builds a 鼠校尉 data object that
 * also tracks shield health. BeAttack sends hits on the side the enemy faces into the shield while
 * it has health. Other hits lower normal health, then either grant experience and kill the enemy,
 * or add stagger that triggers 受击 or a knockback push. F_被破盾 is virtual so subclasses can change
 * what a shield hit does.
 */
using UnityEngine;
using BELTELIO;

public class EnemyAI_鼠校尉 : EnemyAI_狼剑客
{
    /// <summary>
    /// Set only by the _Data getter. It stays null until _Data is first read, so _Data_鼠校尉 returns
    /// null before then.
    /// </summary>
    protected Enemy_StateData_鼠校尉 _mData_鼠校尉;
    [SerializeField]
    protected bool _有盾 = true;

    public override void Init()
    {
        if (_已经进入初始化)
        {
            Debug.Log(name + ">>已经初始化！");
            return;
        }

        // The flag is set before any state is added, so a second Init call logs and returns
        // instead of registering states twice.
        _已经进入初始化 = true;
        // Reading _Data once builds the shared data object. Later reads return that same instance
        // while _首次更新Data stays false.
        var _F = _Data;
        _FSM.AddState(EnemyStateName_Type.站立, new EnemyState_狼剑客_站立().Init(_Data));
        _FSM.AddState(EnemyStateName_Type.散步, new EnemyState_狼剑客_散步().Init(_Data));
        _FSM.AddState(EnemyStateName_Type.追击, new EnemyState_狼剑客_追击().Init(_Data));
        _FSM.AddState(EnemyStateName_Type.攻击, new EnemyState_狼剑客_攻击().Init(_Data));
        _FSM.AddState(EnemyStateName_Type.受击, new EnemyState_狼剑客_受击().Init(_Data));
        _FSM.AddState(EnemyStateName_Type.死亡, new EnemyState_狼剑客_死亡().Init(_Data));
    }

    public override Enemy_StateData_Base _Data
    {
        get
        {
            // Rebuilds when _首次更新Data is set (it is cleared at once) or when no data exists yet.
            // Both _mData and _mData_鼠校尉 then refer to the one new object.
            if (_首次更新Data || _mData == null)
            {
                _首次更新Data = false;
                _mData_鼠校尉 = new Enemy_StateData_鼠校尉(this, _有盾);
                _mData = _mData_鼠校尉;
            }
            return _mData;
        }
    }

    public Enemy_StateData_鼠校尉 _Data_鼠校尉
    {
        get
        {
            return _mData_鼠校尉;
        }
    }

    public override void BeAttack(AttackInfo attackInfo)
    {
        // Dead or 虚幻 enemies ignore the hit completely: no damage, no drag reset and no recorded
        // hit position.
        if (_Data._Is死亡)
        {
            return;
        }
        if (_Data._Is虚幻)
        {
            return;
        }

        // Drag goes back to its start value before any knockback velocity below is applied.
        _Data._Mono组件._Rb2D.drag = _Data._StartDrag;
        Debug.Log(string.Format("<<{0}>>被攻击<<{1}>>", name, attackInfo.atk_生命));

        // Kept on the enemy so that the 受击 and 死亡 states can later read where the hit came from
        // and how hard it pushes.
        _BeAttack_Pos = attackInfo.atk_Pos;
        _BeAttack_击退力度 = attackInfo.atk_击退力度;


        Debug.LogError("==============="+ _Data_鼠校尉._Curr生命_盾.ToString());
        // The enemy faces right when localScale.x is positive, and the hit is frontal when its x
        // is on that same side. Example: scale.x = 1 and hit x greater than own x makes both true,
        // so the shield takes the damage. Hits from behind, or any hit once shield health is 0 or
        // less, fall through to normal damage.
        bool mFanXiang = _Data._Mono组件.transform.localScale.x > 0;
        bool atkPos = attackInfo.atk_Pos.x > _Data._Mono组件.transform.position.x;
        if (_Data_鼠校尉._Curr生命_盾 > 0 && mFanXiang == atkPos)
        {
            F_被破盾(attackInfo);
            return;
        }

        // Restarts the hit-flash coroutine so two overlapping hits never run two flashes at once.
        if (_Cor_受击变色 != null)
        {
            StopCoroutine(_Cor_受击变色);
        }
        _Cor_受击变色 = StartCoroutine(Cor_受击变色());
        _Data._Curr生命 -= attackInfo.atk_生命;
        _Data.F_设置UI血量(_Data._Curr生命, _Data._MaxHP, true);
        if (_Data._Curr生命 <= 0)
        {
            GameManager.Instance.F_获得经验(_Data._击杀经验值);
            ChangeState(EnemyStateName_Type.死亡);
        }
        else
        {
            // Stagger accumulates per hit. When it reaches the max, the counter resets and the max
            // grows by _僵直数值增长, so each later stagger needs more. Example: max 10 and growth 5
            // stagger at 10, then at 15 more.
            _Data._Curr僵直数值 += attackInfo.atk_僵直;
            if (_Data._Curr僵直数值 >= _Data._Max僵直数值)
            {
                _Data._Curr僵直数值 = 0;
                _Data._Max僵直数值 += _Data._僵直数值增长;
                ChangeState(EnemyStateName_Type.受击);
            }
            else
            {
                // Without a stagger, the enemy is pushed horizontally away from the hit at 80% of
                // the knockback strength.
                _Data._Mono组件._Rb2D.velocity = 0.8f * _BeAttack_击退力度 * new Vector2(transform.position.x > _BeAttack_Pos.x ? 1 : -1, 0);
            }
        }
    }

    protected virtual void F_被破盾(AttackInfo attackInfo)
    {
        Debug.LogError("护盾吸收伤害");
        _Data_鼠校尉._Curr生命_盾 -= attackInfo.atk_生命;
        _Data_鼠校尉.F_设置UI血量_盾(_Data_鼠校尉._Curr生命_盾, _Data_鼠校尉._护盾血量Max, true);
        if (_Data_鼠校尉._Curr生命_盾 <= 0)
        {
            // Breaking the shield sets the animator's _有盾 to 0 and enters 受击. Damage beyond the
            // remaining shield is not carried over to normal health.
            _Data_鼠校尉._Mono组件._Ani.SetFloat("_有盾", 0);
            ChangeState(EnemyStateName_Type.受击);
        }
    }
}

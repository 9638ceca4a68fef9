/*
 * Attack state for a boss with up to three phases. On entry it picks one move or combo number
 * according to the phase reached, runs the moves one after another as coroutines on the enemy's
 * MonoBehaviour, then switches back to standing. Init caches each move's damage multiplier and
 * knockback from the enemy data table by ID, and each move copies these into the shared hit-check
 * component before it lunges. The two summon moves are gated by flags that a timer callback sets
 * back after a cooldown. The first attack in phase two and in phase three is forced to that
 * phase's summon.
 */
using BELTELIO;
using System.Collections;
using UnityEngine;

public class EnemyState_黄风带圣_攻击 : EnemyState_Boss
{
    EnemyAI_黄风带圣 _Mono_黄风带圣;
    public override EnemyState_Base Init(Enemy_StateData_Base data)
    {
        // The cast throws InvalidCastException if this state is attached to any other enemy type.
        _Mono_黄风带圣 = (EnemyAI_黄风带圣)data._Mono;
        // Move data is read once, here, by ID. 6012 is not loaded here; the phase-change state
        // loads it.
        转身扫击_1 = BELTELIO_MonoSingleton<MyDataManager>.Instance._SOData_Enemy.F_招式数值(6001);
        转身扫击_2 = BELTELIO_MonoSingleton<MyDataManager>.Instance._SOData_Enemy.F_招式数值(6002);
        下砸_1 = BELTELIO_MonoSingleton<MyDataManager>.Instance._SOData_Enemy.F_招式数值(6003);
        下砸_2 = BELTELIO_MonoSingleton<MyDataManager>.Instance._SOData_Enemy.F_招式数值(6004);
        回首掏_1 = BELTELIO_MonoSingleton<MyDataManager>.Instance._SOData_Enemy.F_招式数值(6005);
        回首掏_2 = BELTELIO_MonoSingleton<MyDataManager>.Instance._SOData_Enemy.F_招式数值(6006);
        前踏 = BELTELIO_MonoSingleton<MyDataManager>.Instance._SOData_Enemy.F_招式数值(6007);
        召唤蝜蝂 = BELTELIO_MonoSingleton<MyDataManager>.Instance._SOData_Enemy.F_招式数值(6008);
        双持三连 = BELTELIO_MonoSingleton<MyDataManager>.Instance._SOData_Enemy.F_招式数值(6009);
        转身剑气 = BELTELIO_MonoSingleton<MyDataManager>.Instance._SOData_Enemy.F_招式数值(6010);
        头槌 = BELTELIO_MonoSingleton<MyDataManager>.Instance._SOData_Enemy.F_招式数值(6011);
        地刺 = BELTELIO_MonoSingleton<MyDataManager>.Instance._SOData_Enemy.F_招式数值(6013);
        龙卷风 = BELTELIO_MonoSingleton<MyDataManager>.Instance._SOData_Enemy.F_招式数值(6014);
        横扫二连 = BELTELIO_MonoSingleton<MyDataManager>.Instance._SOData_Enemy.F_招式数值(6015);
        return base.Init(data);
    }
    /// <summary>
    /// Each field holds one move's damage multiplier (multiplied by the boss attack) and knockback
    /// strength.
    /// </summary>
    DataInfo_Enemy招式数值 转身扫击_1;
    DataInfo_Enemy招式数值 转身扫击_2;
    DataInfo_Enemy招式数值 下砸_1;
    DataInfo_Enemy招式数值 下砸_2;
    DataInfo_Enemy招式数值 回首掏_1;
    DataInfo_Enemy招式数值 回首掏_2;
    DataInfo_Enemy招式数值 前踏;
    DataInfo_Enemy招式数值 召唤蝜蝂;
    DataInfo_Enemy招式数值 双持三连;
    DataInfo_Enemy招式数值 转身剑气;
    DataInfo_Enemy招式数值 头槌;
    DataInfo_Enemy招式数值 地刺;
    DataInfo_Enemy招式数值 龙卷风;
    DataInfo_Enemy招式数值 横扫二连;

    /// <summary>
    /// Cooldown value handed to the timer manager. The flag below is cleared when a summon starts
    /// and is set back by F_召唤蝜蝂CD.
    /// </summary>
    float _召唤蝜蝂CD = 10;
    bool _Can召唤蝜蝂 = true;

    Vector2 _目标位置;
    Vector2 _攻击方向;

    /// <summary>
    /// _Cor_攻击 runs the whole combo, and _Cor_招式 runs the current single move. Both are kept so
    /// OnExit can stop each one, because stopping the outer coroutine does not stop a coroutine
    /// started separately with StartCoroutine.
    /// </summary>
    Coroutine _Cor_攻击;
    Coroutine _Cor_招式;
    /// <summary>
    /// Drag captured on entry so OnExit can restore it.
    /// </summary>
    float _EnterDrag;

    /// <summary>
    /// Starts the move on the enemy's MonoBehaviour and returns its Coroutine, so F_攻击 can yield on
    /// it and wait until the move finishes.
    /// </summary>
    Coroutine F_开始招式(IEnumerator 招式)
    {
        _Cor_招式 = _Data._Mono组件.StartCoroutine(招式);
        return _Cor_招式;
    }

    /// <summary>
    /// Longer cooldown for the phase-three tornado summon, gated the same way as the minion summon.
    /// </summary>
    float _召唤龙卷风CD = 20;
    bool _Can召唤龙卷风 = true;


    public override void OnEnter()
    {
        _Rb2D.velocity = Vector2.zero;

        _EnterDrag = _Rb2D.drag;

        // Stops a leftover combo so re-entering this state never runs two combos at once.
        if (_Cor_攻击 != null) _Data._Mono组件.StopCoroutine(_Cor_攻击);
        // Damage is reset to 5 before any move writes its own value from the data table.
        _Mono组件._C_攻击判断._伤害 = 5f;
        _Cor_攻击 = _Data._Mono组件.StartCoroutine(F_攻击());
    }

    public override void OnExit()
    {
        if (_Cor_攻击 != null) { _Data._Mono组件.StopCoroutine(_Cor_攻击); _Cor_攻击 = null; }
        if (_Cor_招式 != null) { _Data._Mono组件.StopCoroutine(_Cor_招式); _Cor_招式 = null; }
        // Restores the entry drag and re-enables collision between layers 6 and 3, whatever state
        // they were left in.
        _Rb2D.drag = _EnterDrag;
        Physics2D.IgnoreLayerCollision(6, 3, false);
    }

    public override void OnUpdate()
    {

    }

    /// <summary>
    /// Aims at the chase target and flips facing through the x scale. A zero direction (target
    /// exactly on the boss) counts as facing left, because x is not greater than 0.
    /// </summary>
    void F_更新攻击方向()
    {
        _目标位置 = _Data._Pos_追击目标位置;
        Vector2 当前位置 = _Mono.transform.position;
        _攻击方向 = (_目标位置 - 当前位置).normalized;
        _Mono.transform.localScale = new Vector3(_攻击方向.x > 0 ? 1 : -1, 1, 1);
    }

    /// <summary>
    /// Limits the shot so its vertical slope is at most 0.33 of the horizontal component.
    /// </summary>
    void F_发射弓箭(C_弹道 prefab)
    {
        BELTELIO_MonoSingleton<AudioManager>.Instance.F_Play_SFX_弓狼射箭();
        float deltaX = Mathf.Abs(_攻击方向.x);
        float deltaY = Mathf.Abs(_攻击方向.y);
        // Example: for an aim of (0.6, 0.8), deltaY 0.8 is not below 0.198, so y becomes
        // 0.8/0.8*0.33*0.6 = 0.198. Normalizing (0.6, 0.198) gives about (0.95, 0.31).
        Vector2 方向 = deltaY < 0.33f * deltaX ? _攻击方向 : new Vector2(_攻击方向.x, _攻击方向.y / deltaY * 0.33f * deltaX).normalized;
        // The projectile takes the hit-check damage that the current move wrote.
        GameObject.Instantiate(prefab, _Mono.transform.position, Quaternion.identity).F_Init(方向, _Mono组件._C_攻击判断._伤害);
    }

    /// <summary>
    /// Spawns the ground-spike generator at the boss, pointing along the last aim. Its damage is
    /// the boss attack times the spike entry's multiplier, not the current move's multiplier.
    /// </summary>
    void F_生成地刺(float 延时, int count)
    {
        GameObject.Instantiate(_Mono_黄风带圣._地刺生成器, _Mono.transform.position, Quaternion.identity).F_Init(延时, _攻击方向, count, _Data._Atk * 地刺._伤害系数);
    }

    /// <summary>
    /// Timer callback that reopens the minion summon once its cooldown ends.
    /// </summary>
    public void F_召唤蝜蝂CD()
    {
        _Can召唤蝜蝂 = true;
    }

    /// <summary>
    /// Timer callback that reopens the tornado summon once its cooldown ends.
    /// </summary>
    public void F_召唤龙卷风CD()
    {
        _Can召唤龙卷风 = true;
    }

    /// <summary>
    /// These flags live on the state instance, so each forced first summon happens once per
    /// instance.
    /// </summary>
    bool _已经首次召唤蝜蝂;
    bool _已经首次召唤龙卷风;

    /// <summary>
    /// Chooses a case by phase, checking phase three first. Random.Range with ints excludes the
    /// upper bound, so phase three draws 1-16, phase two draws 1-14 and phase one draws 1-6. Cases
    /// 15 and 16 therefore only come up in phase three.
    /// </summary>
    IEnumerator F_攻击()
    {
        _Rb2D.velocity = Vector2.zero;

        int appControlState = 0;
        if (_Mono_黄风带圣._三阶段已触发)
        {
            // The first attack after phase three starts is forced to case 16, the tornado summon;
            // the phase-two branch below does the same with case 7.
            if (!_已经首次召唤龙卷风)
            {
                _已经首次召唤龙卷风 = true;
                appControlState = 16;
            }
            else
            {
                appControlState = UnityEngine.Random.Range(1, 17);
            }
        }
        else if (_Mono_黄风带圣._二阶段已触发)
        {
            if (!_已经首次召唤蝜蝂)
            {
                _已经首次召唤蝜蝂 = true;
                appControlState = 7;
            }
            else
            {
                appControlState = UnityEngine.Random.Range(1, 15);
            }
        }
        else
        {
            appControlState = UnityEngine.Random.Range(1, 7);
        }

        // Each yield waits for the nested move to end before the next one starts, so every case is
        // a fixed combo. For example, case 5 runs turn sweep, double sweep, turn sweep.
        switch (appControlState)
        {
            case 1:
                yield return F_开始招式(Cor_前踏());
                break;
            case 2:
                yield return F_开始招式(Cor_横扫二连());
                yield return F_开始招式(Cor_转身剑气());
                break;
            case 3:
                yield return F_开始招式(Cor_转身扫击_1());
                yield return F_开始招式(Cor_头槌());
                break;
            case 4:
                yield return F_开始招式(Cor_转身扫击_1());
                yield return F_开始招式(Cor_横扫二连());
                break;
            case 5:
                yield return F_开始招式(Cor_转身扫击_1());
                yield return F_开始招式(Cor_横扫二连());
                yield return F_开始招式(Cor_转身扫击_1());
                break;
            case 6:
                yield return F_开始招式(Cor_转身扫击_1());
                yield return F_开始招式(Cor_横扫二连());
                yield return F_开始招式(Cor_前踏());
                break;
            case 7:
                Debug.LogError($"召唤蝜蝂>>{_Can召唤蝜蝂}");
                // The flag is cleared and the timer started before the summon plays, so the
                // cooldown holds even if the state is left mid-move. While the summon is on
                // cooldown, a two-move combo plays instead of waiting.
                if (_Can召唤蝜蝂)
                {
                    _Can召唤蝜蝂 = false;
                    BELTELIO_TimerManager.Instance.AddTimer(_Data._Mono组件.gameObject, _召唤蝜蝂CD, F_召唤蝜蝂CD);
                    yield return F_开始招式(Cor_召唤蝜蝂());
                }
                else
                {
                    yield return F_开始招式(Cor_回首掏_1());
                    yield return F_开始招式(Cor_下砸_2());
                }
                break;
            case 8:
                yield return F_开始招式(Cor_双持三连());
                break;
            case 9:
                yield return F_开始招式(Cor_下砸_1());
                break;
            case 10:
                yield return F_开始招式(Cor_回首掏_1());
                break;
            case 11:
                yield return F_开始招式(Cor_转身扫击_1());
                yield return F_开始招式(Cor_横扫二连());
                yield return F_开始招式(Cor_回首掏_1());
                break;
            case 12:
                yield return F_开始招式(Cor_转身扫击_1());
                yield return F_开始招式(Cor_横扫二连());
                yield return F_开始招式(Cor_下砸_2());
                break;
            case 13:
                yield return F_开始招式(Cor_转身扫击_1());
                yield return F_开始招式(Cor_下砸_2());
                yield return F_开始招式(Cor_前踏());
                break;
            case 14:
                yield return F_开始招式(Cor_转身扫击_2());
                yield return F_开始招式(Cor_回首掏_2());
                break;
            case 15:
                yield return F_开始招式(Cor_回首掏_1());
                yield return F_开始招式(Cor_下砸_2());
                break;
            case 16:
                // Same cooldown pattern as case 7, using the tornado flag and timer.
                if (_Can召唤龙卷风)
                {
                    _Can召唤龙卷风 = false;
                    BELTELIO_TimerManager.Instance.AddTimer(_Data._Mono组件.gameObject, _召唤龙卷风CD, F_召唤龙卷风CD);
                    yield return F_开始招式(Cor_召唤龙卷风());
                }
                else
                {
                    yield return F_开始招式(Cor_回首掏_1());
                    yield return F_开始招式(Cor_下砸_2());
                }
                break;
            default:
                yield return F_开始招式(Cor_回首掏_1());
                break;
        }
        // Waits one frame, then hands control back to the standing state.
        yield return null;
        _Mono.ChangeState(EnemyStateName_Type.站立);
    }

    /// <summary>
    /// Each move follows the same shape. It plays its clip from frame 0, writes its damage and
    /// knockback into the hit check, re-aims, waits out the wind-up, then sets velocity along a
    /// fresh aim. Here the waits put the creep at 0.24s, the lunge at 0.74s and the spikes at
    /// 0.94s, and the move ends at 1.30s.
    /// </summary>
    IEnumerator Cor_下砸_1()
    {
        _Ani.Play("下砸_1", 0, 0);
        _Mono组件._C_攻击判断._伤害 = _Mono._Data._Atk * 下砸_1._伤害系数;
        _Mono组件._C_攻击判断._击退力度 = 下砸_1._击退力度;

        F_更新攻击方向();
        //0.24
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.24f));
        F_更新攻击方向();
        // A slow 10-speed creep during the wind-up, overridden later by the 35-speed lunge.
        _Rb2D.velocity = _攻击方向 * 10f;

        //0.74
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.50f));
        F_更新攻击方向();
        _Rb2D.velocity = _攻击方向 * 35f;

        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.2f));
        // Spikes come 0.2s after the lunge, with delay 0 and count 3.
        F_生成地刺(0, 3);

        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.36f));
    }

    /// <summary>
    /// Same as 下砸_1, except the creep starts immediately. The lunge lands at 0.3s, the spikes at
    /// 0.5s, and the move ends at 0.88s.
    /// </summary>
    IEnumerator Cor_下砸_2()
    {
        _Ani.Play("下砸_2", 0, 0);
        _Mono组件._C_攻击判断._伤害 = _Mono._Data._Atk * 下砸_2._伤害系数;
        _Mono组件._C_攻击判断._击退力度 = 下砸_2._击退力度;

        F_更新攻击方向();
        _Rb2D.velocity = _攻击方向 * 10f;

        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.3f));
        F_更新攻击方向();
        _Rb2D.velocity = _攻击方向 * 35f;
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.2f));
        F_生成地刺(0, 3);

        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.38f));
    }

    /// <summary>
    /// One lunge at 0.5s and spikes at 0.7s; the move ends at 1.13s.
    /// </summary>
    IEnumerator Cor_前踏()
    {
        _Ani.Play("前踏", 0, 0);
        _Mono组件._C_攻击判断._伤害 = _Mono._Data._Atk * 前踏._伤害系数;
        _Mono组件._C_攻击判断._击退力度 = 前踏._击退力度;

        F_更新攻击方向();
        //0.5
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.5f));
        F_更新攻击方向();
        _Rb2D.velocity = _攻击方向 * 35f;

        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.2f));
        F_生成地刺(0, 3);

        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.43f));
    }

    /// <summary>
    /// Same timing as 前踏 with a shorter recovery; the move ends at 1.05s.
    /// </summary>
    IEnumerator Cor_回首掏_1()
    {
        _Ani.Play("回首掏_1", 0, 0);
        _Mono组件._C_攻击判断._伤害 = _Mono._Data._Atk * 回首掏_1._伤害系数;
        _Mono组件._C_攻击判断._击退力度 = 回首掏_1._击退力度;

        F_更新攻击方向();
        //0.5
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.5f));
        F_更新攻击方向();
        _Rb2D.velocity = _攻击方向 * 35f;

        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.2f));
        F_生成地刺(0, 3);

        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.35f));
    }

    /// <summary>
    /// Faster variant: lunge at 0.15s, spikes at 0.35s, end at 0.71s.
    /// </summary>
    IEnumerator Cor_回首掏_2()
    {
        _Ani.Play("回首掏_2", 0, 0);
        _Mono组件._C_攻击判断._伤害 = _Mono._Data._Atk * 回首掏_2._伤害系数;
        _Mono组件._C_攻击判断._击退力度 = 回首掏_2._击退力度;

        F_更新攻击方向();
        //0.15
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.15f));
        F_更新攻击方向();
        _Rb2D.velocity = _攻击方向 * 35f;

        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.2f));
        F_生成地刺(0, 3);

        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.36f));
    }

    /// <summary>
    /// A single lunge at 0.4s with no spikes; the move ends at 1.05s.
    /// </summary>
    IEnumerator Cor_转身扫击_1()
    {
        _Ani.Play("转身扫击_1", 0, 0);
        _Mono组件._C_攻击判断._伤害 = _Mono._Data._Atk * 转身扫击_1._伤害系数;
        _Mono组件._C_攻击判断._击退力度 = 转身扫击_1._击退力度;

        F_更新攻击方向();
        //0.4
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.40f));
        F_更新攻击方向();
        _Rb2D.velocity = _攻击方向 * 35f;
        

        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.65f));
    }

    /// <summary>
    /// Lunge at 0.3s; the move ends at 0.67s.
    /// </summary>
    IEnumerator Cor_转身扫击_2()
    {
        _Ani.Play("转身扫击_2", 0, 0);
        _Mono组件._C_攻击判断._伤害 = _Mono._Data._Atk * 转身扫击_2._伤害系数;
        _Mono组件._C_攻击判断._击退力度 = 转身扫击_2._击退力度;

        F_更新攻击方向();
        //0.3
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.3f));
        F_更新攻击方向();
        _Rb2D.velocity = _攻击方向 * 35f;

        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.37f));
    }

    /// <summary>
    /// Three lunges at 0.3s, 0.8s and 1.8s, each re-aimed at the target's current position; the
    /// move ends at 2.55s.
    /// </summary>
    IEnumerator Cor_双持三连()
    {
        _Ani.Play("双持三连", 0, 0);
        _Mono组件._C_攻击判断._伤害 = _Mono._Data._Atk * 双持三连._伤害系数;
        _Mono组件._C_攻击判断._击退力度 = 双持三连._击退力度;

        F_更新攻击方向();
        //0.3
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.3f));
        F_更新攻击方向();
        _Rb2D.velocity = _攻击方向 * 35f;
        //0.5
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.5f));
        F_更新攻击方向();
        _Rb2D.velocity = _攻击方向 * 35f;
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(1));
        F_更新攻击方向();
        _Rb2D.velocity = _攻击方向 * 35f;
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.75f));
    }

    /// <summary>
    /// Lunge at 0.33s; the move ends at 0.96s.
    /// </summary>
    IEnumerator Cor_头槌()
    {
        _Ani.Play("头槌", 0, 0);
        _Mono组件._C_攻击判断._伤害 = _Mono._Data._Atk * 头槌._伤害系数;
        _Mono组件._C_攻击判断._击退力度 = 头槌._击退力度;

        F_更新攻击方向();
        //0.33;
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.33f));
        F_更新攻击方向();
        _Rb2D.velocity = _攻击方向 * 35f;

        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.63f));
    }

    /// <summary>
    /// Two re-aimed lunges at 0.15s and 0.70s; the move ends at 1.17s.
    /// </summary>
    IEnumerator Cor_横扫二连()
    {
        _Ani.Play("横扫二连", 0, 0);
        _Mono组件._C_攻击判断._伤害 = _Mono._Data._Atk * 横扫二连._伤害系数;
        _Mono组件._C_攻击判断._击退力度 = 横扫二连._击退力度;

        F_更新攻击方向();
        //0.15
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.15f));
        F_更新攻击方向();
        _Rb2D.velocity = _攻击方向 * 35f;

        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.55f));
        F_更新攻击方向();
        _Rb2D.velocity = _攻击方向 * 35f;

        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.47f));
    }

    /// <summary>
    /// Fires the sword-wave projectile at 0.45s using the damage written just above; the move ends
    /// at 1.05s.
    /// </summary>
    IEnumerator Cor_转身剑气()
    {
        _Ani.Play("转身剑气", 0, 0);
        _Mono组件._C_攻击判断._伤害 = _Mono._Data._Atk * 转身剑气._伤害系数;
        _Mono组件._C_攻击判断._击退力度 = 转身剑气._击退力度;



        F_更新攻击方向();
        //0.45
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.45f));
        F_更新攻击方向();
        F_发射弓箭(_Data._Mono组件._C_弹道_剑气Prefab);
        // The negative speed pushes the boss away from the target, opposite to every other lunge.
        _Rb2D.velocity = _攻击方向 * -75;
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.6f));
    }

    /// <summary>
    /// The summoned object spawns at the target position captured by the last aim, not at the boss.
    /// It receives the aim direction, the current damage and a count of 2.
    /// </summary>
    IEnumerator Cor_召唤蝜蝂()
    {
        _Ani.Play("召唤蝜蝂", 0, 0);
        _Mono组件._C_攻击判断._伤害 = _Mono._Data._Atk * 召唤蝜蝂._伤害系数;
        _Mono组件._C_攻击判断._击退力度 = 召唤蝜蝂._击退力度;

        F_更新攻击方向();
        //0.15
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.15f));
        // _目标位置 was set by the F_更新攻击方向 call before the 0.15s wait, so the summon lands where the
        // target stood then.
        GameObject.Instantiate(_Mono_黄风带圣._C_黄风带圣_召唤蝜蝂, _目标位置, Quaternion.identity).F_Init(_攻击方向, _Mono组件._C_攻击判断._伤害, 2);

        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(1.45f));
    }

    /// <summary>
    /// Reuses the minion-summon clip. After 0.35s it spawns three tornadoes at the boss, 0.25s
    /// apart, each with this move's damage; the move ends at 2.55s.
    /// </summary>
    IEnumerator Cor_召唤龙卷风()
    {
        _Ani.Play("召唤蝜蝂", 0, 0);
        _Mono组件._C_攻击判断._伤害 = _Mono._Data._Atk * 龙卷风._伤害系数;
        _Mono组件._C_攻击判断._击退力度 = 龙卷风._击退力度;

        F_更新攻击方向();
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.35f));
        for (int i = 0; i < 3; i++)
        {
            GameObject.Instantiate(_Mono_黄风带圣._EnemyAI_黄风带圣_龙卷风, _Mono_黄风带圣.transform.position, Quaternion.identity).F_Init(_Mono组件._C_攻击判断._伤害);
            yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.25f));
        }
        

        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(1.45f));
    }

}

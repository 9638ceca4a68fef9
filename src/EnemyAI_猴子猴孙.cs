/*
 * Runs a short-lived fighter that follows a bound PlayerController, attacks whatever its range
 * checks report, and removes itself when its lifetime runs out, plus a variant that only plays an
 * intro clip and fades away. The main class keeps one shared state-data object and a finite state
 * machine whose five states all read that same object and the typed mono. Init must run first,
 * because it subscribes to the map-switch event, builds the data and registers the states. F_绑定玩家
 * must run before the standing state updates, because that state reads _PC. Hits, lifetime,
 * wall-stuck counting and side switching all end up as state changes or as destruction of the
 * GameObject.
 */
using DG.Tweening;
using BELTELIO;
using System.Collections;
using UnityEngine;

public class EnemyAI_猴子猴孙 : EnemyAI_Base
{
    /// <summary>
    /// F_玩家转向 only flips the scale when the sign of x disagrees with this flag; the attack state
    /// writes the flag directly and then applies the scale itself.
    /// </summary>
    [HideInInspector] public bool _朝向右边 = true;
    public Animator _Ani;
    public GameObject _GO_完美闪避残影Prefab;
    public GameObject _GO_烟雾特效Prefab;
    public Player_蓄力特效 _Player_蓄力特效;
    public ParticleSystem _PS_识破特效;
    [HideInInspector] public PlayerController _PC;
    [HideInInspector] public Transform _Tsf_PC;
    [HideInInspector] public Vector2 _Dir;
    /// <summary>
    /// Typed cache of the same object held in _mData; both getters fill the two fields together.
    /// </summary>
    protected Enemy_StateData_猴子猴孙 _mData猴子猴孙;
    public Transform _Tsf_策反特效Pos;
    /// <summary>
    /// Guard that keeps Init's event subscription and state registration from running twice.
    /// </summary>
    protected bool _已经进入初始化;
    public override int _阵营 { get; set; } = 1;
    /// <summary>
    /// Remaining lifetime in seconds, counted down in Update. With the default of 1, an instance
    /// never bound through F_绑定玩家 is removed after about one second.
    /// </summary>
    private float _持续时间 = 1f;

    #region 数据
    public void F_设置_套装动画器(RuntimeAnimatorController aniC)
    {
        Debug.LogError("EnemyAI_猴子猴孙_F_设置_套装动画器");
        _Ani.runtimeAnimatorController = aniC;
    }
    /// <summary>
    /// Both getters rebuild the data when _首次更新Data is set or the cache is empty, then clear the
    /// flag and store the new object in both fields, so _Data and _Data_猴子猴孙 return the same
    /// instance.
    /// </summary>
    public Enemy_StateData_猴子猴孙 _Data_猴子猴孙
    {
        get
        {
            if (_首次更新Data || _mData猴子猴孙 == null)
            {
                _首次更新Data = false;
                _mData猴子猴孙 = new Enemy_StateData_猴子猴孙(this);
                _mData = _mData猴子猴孙;
            }
            return _mData猴子猴孙;
        }
    }
    public override Enemy_StateData_Base _Data
    {
        get
        {
            if (_首次更新Data || _mData == null)
            {
                _首次更新Data = false;
                _mData猴子猴孙 = new Enemy_StateData_猴子猴孙(this);
                _mData = _mData猴子猴孙;
            }
            return _mData;
        }
    }
    #endregion
    /// <summary>
    /// Does nothing once dead. Otherwise it forces the hit state, moves the object to layer 6, sets
    /// 阵营 to 2 on itself and on the attack checker, and switches off both range checks and the own
    /// collider.
    /// </summary>
    public void F_策反()
    {
        if (_Data._Is死亡) { return; }
        ChangeState(EnemyStateName_Type.受击);
        gameObject.layer = 6;
        _阵营 = 2;
        _Data._Mono组件._C_攻击判断._阵营 = 2;
        _Data._Mono组件._视野范围.gameObject.SetActive(false);
        _Data._Mono组件._攻击范围.gameObject.SetActive(false);
        _Data._Mono组件._Co2D_自身碰撞器.enabled = false;
        // The 'as' cast yields null for any other range type, so the enemy-layer change only
        // happens when the view range is the C_AI_范围检测_猴子猴孙 type.
        if (_Data._Mono组件._视野范围 as C_AI_范围检测_猴子猴孙)
        {
            ((C_AI_范围检测_猴子猴孙)_Data._Mono组件._视野范围)._敌人层级 = 3;
            ((C_AI_范围检测_猴子猴孙)_Data._Mono组件._攻击范围)._敌人层级 = 3;
        }
        // After the timer of 5 given to the manager fires, it clears the tag and turns the ranges
        // and collider back on. The layer and 阵营 keep their new values.
        BELTELIO_MonoSingleton<BELTELIO_TimerManager>.Instance.AddTimer(gameObject, 5, () =>
        {
            gameObject.tag = "Untagged";
            _Data._Mono组件._视野范围.gameObject.SetActive(true);
            _Data._Mono组件._攻击范围.gameObject.SetActive(true);
            _Data._Mono组件._Co2D_自身碰撞器.enabled = true;

        });
    }
    /// <summary>
    /// Ignores hits while dead or _Is虚幻. It records the hit position and knockback, restarts the
    /// flash coroutine so two never overlap, then subtracts health. Death takes priority over
    /// stagger: at 10 HP a 12-damage hit leaves -2 and enters death even if atk_有僵直 is set.
    /// </summary>
    public override void BeAttack(AttackInfo attackInfo)
    {
        if (_Data._Is死亡)
        {
            return;
        }
        if (_Data._Is虚幻)
        {
            return;
        }
        Debug.LogError($"伤害>>{attackInfo.atk_生命},,,当前生命>>{_Data._Curr生命}/{_Data._MaxHP}");

        _Data._Mono组件._Rb2D.drag = _Data._StartDrag;


        Debug.Log("<<" + this.name + ">>被攻击<<" + attackInfo.atk_生命 + ">>");
        // The hit state reads these for its knockback direction and strength, and the death state
        // reads the position for its jump direction.
        _BeAttack_Pos = attackInfo.atk_Pos;
        _BeAttack_击退力度 = attackInfo.atk_击退力度;

        if (_Cor_受击变色 != null)
        {
            StopCoroutine(_Cor_受击变色);
        }
        _Cor_受击变色 = StartCoroutine(Cor_受击变色());


        _Data._Curr生命 -= attackInfo.atk_生命;
        _Data.F_设置UI血量(_Data._Curr生命, _Data._MaxHP, true);

        if (_Data._Curr生命 <= 0)
        {
            ChangeState(EnemyStateName_Type.死亡);
            return;
        }

        // Without stagger the current state keeps running and only health and UI change.
        if (attackInfo.atk_有僵直)
        {
            ChangeState(EnemyStateName_Type.受击);
        }
    }

    #region 卡墙逻辑
    /// <summary>
    /// The states increment this once per decision tick while a raycast toward their target is
    /// blocked. On the fifth consecutive hit it resets to 0, hides, enters standing and becomes
    /// _Is虚幻, so BeAttack ignores it. It fades out over 0.75s, moves onto _PC, and fades back in
    /// over 0.5s.
    /// </summary>
    public override float _连续移动撞墙次数
    {
        get
        {
            return _m连续移动撞墙次数;
        }
        set
        {
            _m连续移动撞墙次数 = value;
            if (_m连续移动撞墙次数 >= 5)
            {
                _m连续移动撞墙次数 = 0;

                _Data.F_隐藏();
                ChangeState(EnemyStateName_Type.站立);
                _Data._Is虚幻 = true;
                _Data._Mono组件._SR_Model.DOFade(0, 0.75f).OnComplete(() =>
                {
                    _Data._Is虚幻 = false;
                    transform.position = _PC.transform.position;
                    _Data._Mono组件._SR_Model.DOFade(1, 0.5f);
                });
                Debug.LogError("撞墙多次，刷新回玩家位置");
            }
        }
    }
    #endregion

    /// <summary>
    /// Unsubscribes the map-switch handler, destroys the separate move-target object if present,
    /// and removes the HP bar.
    /// </summary>
    protected override void OnDestroy()
    {
        BELTELIO_MonoSingleton<BELTELIO_EventManager>.Instance.UnSubscribe(EventArgs_切换地图_开始._EventID, F_On_Event_切换地图);
        if (_Data._Mono组件._Tsf_移动目标 != null)
        {
            Destroy(_Data._Mono组件._Tsf_移动目标.gameObject);
        }

        _Data_猴子猴孙.F_删除血条();
    }

    private void F_On_Event_切换地图(BELTELIO_EventArgs args)
    {
        Destroy(gameObject);
    }

    /// <summary>
    /// The discard assignment forces the lazy data getter to build the shared data before the death
    /// state is reset and the states are created.
    /// </summary>
    public override void Init()
    {
        if (_已经进入初始化)
        {
            Debug.LogError(this.name + ">>已经初始化！");
            return;
        }
        BELTELIO_MonoSingleton<BELTELIO_EventManager>.Instance.Subscribe(EventArgs_切换地图_开始._EventID, F_On_Event_切换地图);
        _已经进入初始化 = true;
        _ = _Data;
        _Data.F_重置死亡状态();

        // Each state's Init casts data._Mono to EnemyAI_猴子猴孙, so all five share this mono and one
        // data object.
        _FSM.AddState(EnemyStateName_Type.站立, new EnemyState_猴子猴孙_站立().Init(_Data));
        _FSM.AddState(EnemyStateName_Type.追击, new EnemyState_猴子猴孙_追击().Init(_Data));
        _FSM.AddState(EnemyStateName_Type.攻击, new EnemyState_猴子猴孙_攻击().Init(_Data));
        _FSM.AddState(EnemyStateName_Type.受击, new EnemyState_猴子猴孙_受击().Init(_Data));
        _FSM.AddState(EnemyStateName_Type.死亡, new EnemyState_猴子猴孙_死亡().Init(_Data));

        Debug.LogError("初始化<<" + this.name + ">>结束");
    }

    /// <summary>
    /// Copies the level's health and attack into the data and pushes the attack value to the attack
    /// checker. It then stores the player and lifetime and starts in standing.
    /// </summary>
    public void F_绑定玩家(PlayerController pc, float 持续时间, DataInfo_猴子猴孙等级 levelData)
    {
        _Data._MaxHP = levelData._生命;
        _Data._Atk = levelData._攻击;
        _Data._Mono组件._C_攻击判断._伤害 = _Data._Atk;

        _Data.F_显示();

        _PC = pc;
        _持续时间 = 持续时间;


        ChangeState(EnemyStateName_Type.站立);
    }

    /// <summary>
    /// When the lifetime expires it spawns smoke 1.15 units above the pivot and destroys itself.
    /// The return skips base.Update for that frame.
    /// </summary>
    protected override void Update()
    {
        _持续时间 -= Time.deltaTime;
        if (_持续时间 <= 0)
        {
            Instantiate(_GO_烟雾特效Prefab, transform.position + new Vector3(0, 1.15f), Quaternion.identity);
            Destroy(gameObject);
            return;
        }

        base.Update();
    }

    /// <summary>
    /// Eases the velocity toward speed*dir with a lerp factor of deltaTime*20. At 60 fps the factor
    /// is about 0.33, so from rest at speed 10 the first frame gives roughly 3.3. Below 20 fps the
    /// factor clamps to 1 and the velocity snaps. It returns false only for a zero direction, which
    /// the states use to choose between the stand and run clips, while the velocity still eases
    /// toward zero.
    /// </summary>
    public bool F_PlayerMove(Vector2 dir, float speed,bool can转向 = true)
    {
        _Dir = dir;
        _Data._Mono组件._Rb2D.velocity = Vector2.Lerp(_Data._Mono组件._Rb2D.velocity, speed * _Dir, Time.deltaTime * 20);
        if (can转向)
        {
            F_玩家转向(dir.x);
        }
        if (dir.x == 0 && dir.y == 0)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Keeps the magnitude of localScale.x and flips only its sign; y and z are set to that
    /// magnitude too. An x of 0 leaves the facing unchanged.
    /// </summary>
    public void F_玩家转向(float x)
    {
        if (x > 0 && _朝向右边 == false)
        {
            _朝向右边 = true;
            float a = Mathf.Abs(transform.localScale.x);

            transform.localScale = new Vector3(a, a, a);
        }
        else if (x < 0 && _朝向右边 == true)
        {
            _朝向右边 = false;
            float a = Mathf.Abs(transform.localScale.x);
            transform.localScale = new Vector3(-a, a, a);
        }
    }
}

/// <summary>
/// Variant with no state data, no lifetime countdown and an empty BeAttack. Awake picks its clip,
/// and F_销毁 removes it.
/// </summary>
public class EnemyAI_猴子猴孙_聚形散气 : EnemyAI_猴子猴孙
{
    protected override void Awake()
    {
        base.Awake();

        // When the saved current suit equals 4002 the alternate clip plays; otherwise the default
        // one plays.
        if (MyDataManager.Instance._Data_SL._当前使用套装 == 4002)
        {
            _Ani.Play("聚形散气_大圣");
        }
        else
        {
            _Ani.Play("聚形散气");
        }
    }
    public override void BeAttack(AttackInfo attackInfo)
    {

    }

    /// <summary>
    /// Disables the collider first, then fades the model over 0.5s and the shadow over 0.51s.
    /// Destroying in the longer fade's callback lets both fades finish first.
    /// </summary>
    public void F_销毁()
    {
        var mono = GetComponent<EnemyMono组件>();
        mono._Co2D_自身碰撞器.enabled = false;
        mono._SR_Model.DOFade(0, 0.5f);
        mono._SR_影子.DOFade(0, 0.51f).OnComplete(() =>
        {
            Destroy(gameObject);
        });

    }

    #region 数据
    /// <summary>
    /// Returns null, so this variant's own OnDestroy, Init and BeAttack are written without
    /// touching _Data.
    /// </summary>
    public override Enemy_StateData_Base _Data
    {
        get
        {
            return null;
        }
    }
    #endregion
    protected override void OnDestroy()
    {
        BELTELIO_MonoSingleton<BELTELIO_EventManager>.Instance.UnSubscribe(EventArgs_切换地图_开始._EventID, F_On_Event_切换地图);
    }

    /// <summary>
    /// A separate private handler, so Subscribe and UnSubscribe in this class must both name this
    /// one.
    /// </summary>
    private void F_On_Event_切换地图(BELTELIO_EventArgs args)
    {
        Destroy(gameObject);
    }

    /// <summary>
    /// Only subscribes to the map switch; no states are registered.
    /// </summary>
    public override void Init()
    {
        if (_已经进入初始化)
        {
            Debug.LogError(this.name + ">>已经初始化！");
            return;
        }
        BELTELIO_MonoSingleton<BELTELIO_EventManager>.Instance.Subscribe(EventArgs_切换地图_开始._EventID, F_On_Event_切换地图);

        Debug.LogError("初始化<<" + this.name + ">>结束");
    }

    /// <summary>
    /// Empty overrides stop the lifetime countdown and the base per-frame logic.
    /// </summary>
    protected override void Update()
    {
    }

    protected override void LateUpdate()
    {
    }
}

/// <summary>
/// Shared base for the states; it caches the mono cast to EnemyAI_猴子猴孙, which throws for any other
/// mono type.
/// </summary>
public class EnemyState_猴子猴孙 : EnemyState_Base
{
    public EnemyAI_猴子猴孙 _Mono_猴子猴孙;
    public override EnemyState_Base Init(Enemy_StateData_Base data)
    {
        _Mono_猴子猴孙 = (EnemyAI_猴子猴孙)data._Mono;
        return base.Init(data);
    }
}

/// <summary>
/// Knocks back horizontally away from the hit position at the recorded strength, hides the charge
/// effect, faces the attacker, and returns to standing after 0.3s. Example: self at x=5, hit from
/// x=3, strength 8 gives velocity (8,0) and faces left. Equal x gives a zero vector and no
/// knockback.
/// </summary>
public class EnemyState_猴子猴孙_受击 : EnemyState_猴子猴孙
{
    public override void OnEnter()
    {
        _Ani.Play("受击");
        _Rb2D.velocity = new Vector2(_Mono.transform.position.x - _Mono._BeAttack_Pos.x, 0).normalized * _Mono._BeAttack_击退力度;
        _Mono_猴子猴孙._Player_蓄力特效.gameObject.SetActive(false);
        _Mono_猴子猴孙.F_玩家转向(_Mono._BeAttack_Pos.x - _Mono.transform.position.x);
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
            ChangeState(EnemyStateName_Type.站立);
        }
    }
}

public class EnemyState_猴子猴孙_攻击 : EnemyState_猴子猴孙
{
    private Coroutine _Cor_动作中向前力;
    /// <summary>
    /// Lunge direction toward the chase target, refreshed by F_攻击方向 before each hit.
    /// </summary>
    private Vector2 dir;
    public override void OnEnter()
    {
        if (_Cor_动作中向前力 != null)
        {
            _Mono.StopCoroutine(_Cor_动作中向前力);
        }
        _Cor_动作中向前力 = _Mono.StartCoroutine(Cor_动作中向前力());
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
    /// Ends the combo by switching to standing and returning false once the attack range is empty.
    /// Otherwise it aims at the chase target, plays the clip and sets _Timer to that clip's length
    /// from the dictionary, which must contain the name.
    /// </summary>
    private bool F_攻击方向(string aniName)
    {
        if (_Data._攻击范围有敌人 == false)
        {
            _Mono.ChangeState(EnemyStateName_Type.站立);
            return false;
        }

        Vector2 start = _Mono.transform.position;
        Vector2 end = _Data._Pos_追击目标位置;
        _Mono_猴子猴孙._朝向右边 = end.x > start.x;
        dir = (end - start).normalized;

        _Ani.Play(aniName);
        _Timer = _Data._Dict_Anis_name_time[aniName];
        return true;
    }
    /// <summary>
    /// Three-hit combo. Each hit re-checks the range, waits a 0.11s windup, lunges at 6 units/s,
    /// applies facing, and waits for OnUpdate to run _Timer down to 0. After the third hit it
    /// returns to standing.
    /// </summary>
    private IEnumerator Cor_动作中向前力()
    {
        _Rb2D.velocity = Vector2.zero;

        #region 第一击
        if (!F_攻击方向("轻攻击1")) { yield break; }

        float time = 0;
        // Windup time only accumulates while _Is被定 is false, so a frozen fighter holds its windup.
        while (time < 0.11f)
        {
            if (!_Mono._Is被定)
            {
                time += Time.deltaTime;
            }
            yield return null;
        }
        _Rb2D.velocity = dir * 6;
        // The scale magnitude is read once here and reused for the second and third hits.
        float scaleLocalX = Mathf.Abs(_Mono.transform.localScale.x);
        _Mono.transform.localScale = new Vector3(_Mono_猴子猴孙._朝向右边 ? scaleLocalX : -scaleLocalX, scaleLocalX, scaleLocalX);
        #endregion

        while (_Timer > 0)
        {
            yield return null;
        }

        #region 第二击
        if (!F_攻击方向("轻攻击2")) { yield break; }

        time = 0;
        while (time < 0.11f)
        {
            if (!_Mono._Is被定)
            {
                time += Time.deltaTime;
            }
            yield return null;
        }
        _Rb2D.velocity = dir * 6;
        _Mono.transform.localScale = new Vector3(_Mono_猴子猴孙._朝向右边 ? scaleLocalX : -scaleLocalX, scaleLocalX, scaleLocalX);
        #endregion

        while (_Timer > 0)
        {
            yield return null;
        }

        #region 第三击
        if (!F_攻击方向("轻攻击3")) { yield break; }

        time = 0;
        while (time < 0.11f)
        {
            if (!_Mono._Is被定)
            {
                time += Time.deltaTime;
            }
            yield return null;
        }        
        _Rb2D.velocity = dir * 6;
        _Mono.transform.localScale = new Vector3(_Mono_猴子猴孙._朝向右边 ? scaleLocalX : -scaleLocalX, scaleLocalX, scaleLocalX);
        #endregion

        while (_Timer > 0)
        {
            yield return null;
        }


        _Mono.ChangeState(EnemyStateName_Type.站立);
    }
    public override void OnUpdate()
    {
        _Timer -= Time.deltaTime;
    }
}

/// <summary>
/// Setting _Is死亡 makes BeAttack and F_策反 return early from here on.
/// </summary>
public class EnemyState_猴子猴孙_死亡 : EnemyState_猴子猴孙
{
    public override void OnEnter()
    {
        _Data._Is死亡 = true;
        _Mono.StartCoroutine(Cor_死亡());

        Debug.LogError(_Mono.name + ">>死亡");
    }
    /// <summary>
    /// Jumps away from the hit at 30 units/s while facing it, stops after 0.5s, lies down for
    /// 0.75s, blinks five times (1s), hides for 0.1s, then destroys. That is about 2.35s in total.
    /// </summary>
    private IEnumerator Cor_死亡()
    {
        _Ani.Play("死亡前跳跃");

        _Rb2D.velocity = 30 * new Vector2(_Mono.transform.position.x - _Mono._BeAttack_Pos.x, 0).normalized;

        float scaleLocalX = Mathf.Abs(_Mono.transform.localScale.x);
        _Mono.transform.localScale = new Vector3(_Mono._BeAttack_Pos.x > _Mono.transform.position.x ? scaleLocalX : -scaleLocalX, scaleLocalX, scaleLocalX);

        yield return new WaitForSeconds(0.5f);
        // Kinematic keeps physics from moving the body while it lies down.
        _Rb2D.bodyType = RigidbodyType2D.Kinematic;
        _Rb2D.velocity = Vector2.zero;
        _Ani.Play("倒地");

        yield return new WaitForSeconds(0.75f);

        // One WaitForSeconds instance is reused for every blink step.
        WaitForSeconds t1 = new WaitForSeconds(0.1f);
        for (int i = 0; i < 5; i++)
        {
            _Mono组件._SR_Model.SetAlpha(0);
            _Mono组件._SR_影子.SetAlpha(0);
            yield return t1;
            _Mono组件._SR_Model.SetAlpha(1);
            _Mono组件._SR_影子.SetAlpha(1);
            yield return t1;
        }

        _Mono组件._SR_Model.SetAlpha(0);
        _Mono组件._SR_影子.SetAlpha(0);
        yield return t1;

        Object.Destroy(_Mono.gameObject);
    }
    public override void OnExit()
    {
    }

    public override void OnUpdate()
    {
    }
}

public class EnemyState_猴子猴孙_站立 : EnemyState_猴子猴孙
{
    /// <summary>
    /// Beyond this distance from the player it moves; within it, it stops.
    /// </summary>
    public float _跟随距离 = 4f;
    public override void OnEnter()
    {
        _Mono_猴子猴孙._Dir = Vector2.zero;
        _Timer = Random.Range(0.5f, 0.8f);
    }

    public override void OnExit()
    {

    }

    public override void OnUpdate()
    {
        // Seeing an enemy switches to chase before any follow logic runs.
        if (_Data._视野范围有敌人)
        {
            ChangeState(EnemyStateName_Type.追击);
            return;
        }

        #region 默认移动方向
        // Re-picks the direction every 0.5–1s; between ticks it keeps moving along the last _Dir.
        _Timer -= Time.deltaTime;
        if (_Timer <= 0)
        {
            _Timer = Random.Range(0.5f, 1f);

            Vector2 start = _Mono.transform.position;
            Vector2 player = _Mono_猴子猴孙._PC.transform.position;
            Vector2 dir = (player - start).normalized;
            float distance = Vector2.Distance(start, player);
            // The random length cancels out when normalized, so only the rotation matters.
            // Example: player straight right and a 30° turn give about (0.87,0.5).
            if (distance > _跟随距离)
            {
                // _Dir is the direction to the player turned by up to ±80°.
                Vector2 defaultPo = dir * Random.Range(1f, 3f);
                Vector2 newDefaultPo = defaultPo.Rotate(Random.Range(-80f, 80f));
                Vector2 newPo = player + newDefaultPo;
                _Mono_猴子猴孙._Dir = (newPo - player).normalized;
            }
            else
            {
                _Mono_猴子猴孙._Dir = Vector2.zero;
            }
            #region 卡墙逻辑

            // Wall counting only applies from 5 units away. A hit on layer mask 2048 along the
            // full line to the player adds one, and a clear line resets the count. Between 4 and 5
            // units it still moves, but the count resets.
            if (distance < 5f)
            {
                _Mono._连续移动撞墙次数 = 0;
            }
            else
            {
                RaycastHit2D hit = Physics2D.Raycast(start, dir, distance, 2048);
                if (hit)
                {
                    _Mono._连续移动撞墙次数++;
                }
                else
                {
                    _Mono._连续移动撞墙次数 = 0;
                }
            }

            #endregion
        }
        #endregion

        // Moves at speed 10 every frame toward the current _Dir.
        if (_Mono_猴子猴孙.F_PlayerMove(_Mono_猴子猴孙._Dir, 10))
        {
            _Ani.Play("跑步");
        }
        else
        {
            _Ani.Play("站立");
        }
    }
}

public class EnemyState_猴子猴孙_追击 : EnemyState_猴子猴孙
{
    /// <summary>
    /// Stops moving when the chase target is within this distance.
    /// </summary>
    public float _跟随距离 = 3f;
    public override void OnEnter()
    {
        _Timer = Random.Range(0.5f, 0.8f);
    }

    public override void OnExit()
    {
    }

    public override void OnUpdate()
    {
        _Timer -= Time.deltaTime;
        // Losing sight clears the chase data and hands control back to standing.
        if (_Data._视野范围有敌人 == false)
        {
            _Data.F_强制清空追击();
            _Mono.ChangeState(EnemyStateName_Type.站立);
            return;
        }

        if (_Timer <= 0)
        {
            // On each tick with a target in range, there is a 75% chance to attack. Example: a
            // draw of 0.8 skips the attack and picks a new heading with a 0.4–0.7s timer.
            if (_Data._攻击范围有敌人 && Random.value < 0.75f)
            {
                _Mono.ChangeState(EnemyStateName_Type.攻击);
                return;
            }
            _Timer = Random.Range(0.4f, 0.7f);

            Vector2 start = _Mono.transform.position;
            Vector2 monkey = _Data._Pos_追击目标位置;
            Vector2 dir = (monkey - start).normalized;
            float distance = Vector2.Distance(start, monkey);
            if (distance > _跟随距离)
            {
                // As in standing: the direction to the target turned by up to ±80°.
                Vector2 defaultPo = dir * Random.Range(1, 2.5f);
                Vector2 newDefaultPo = defaultPo.Rotate(Random.Range(-80f, 80f));
                Vector2 newPo = monkey + newDefaultPo;
                _Mono_猴子猴孙._Dir = (newPo - monkey).normalized;
            }
            else
            {
                _Mono_猴子猴孙._Dir = Vector2.zero;
            }
            #region 卡墙逻辑

            // Same wall counting as standing, but it applies from 4.5 units.
            if (distance < 4.5f)
            {
                _Mono._连续移动撞墙次数 = 0;
            }
            else
            {
                RaycastHit2D hit = Physics2D.Raycast(start, dir, distance, 2048);
                if (hit)
                {
                    _Mono._连续移动撞墙次数++;
                }
                else
                {
                    _Mono._连续移动撞墙次数 = 0;
                }
            }

            #endregion
        }


        if (_Mono_猴子猴孙.F_PlayerMove(_Mono_猴子猴孙._Dir, 10))
        {
            _Ani.Play("跑步");
        }
        else
        {
            _Ani.Play("站立");
        }
    }
}
/// <summary>
/// State data shared by the mono and every state. Its extra flags are reset with the death state.
/// </summary>
[System.Serializable]
public class Enemy_StateData_猴子猴孙 : Enemy_StateData_Base
{
    protected EnemyAI_猴子猴孙 _mMono;

    public bool _可以受击;
    public bool _释放蓄力状态;

    public Enemy_StateData_猴子猴孙(EnemyAI_猴子猴孙 mono) : base(mono)
    {
        _mMono = mono;
    }

    #region 获取器
    /// <summary>
    /// Throws rather than returning null, so a missing mono fails at the first access.
    /// </summary>
    public EnemyAI_猴子猴孙 _Mono
    {
        get
        {
            if (_mMono == null)
            {
                throw new System.Exception("_mMono为空！");
            }
            return _mMono;
        }
    }
    #endregion

    /// <summary>
    /// Only destroys the HP bar object when one exists.
    /// </summary>
    public void F_删除血条()
    {
        if (_UI_HP != null)
        {
            GameObject.Destroy(_UI_HP.gameObject);
        }
    }
    /// <summary>
    /// After the base reset, 可以受击 becomes true and 释放蓄力状态 becomes false.
    /// </summary>
    public override void F_重置死亡状态()
    {
        base.F_重置死亡状态();
        _可以受击 = true;
        _释放蓄力状态 = false;
    }
}

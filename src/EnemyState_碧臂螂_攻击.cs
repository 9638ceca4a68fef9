/*
 * Attack state for a boss that, on each entry, plays the next move from the move controller. The
 * first time health drops below two thirds of max, it instead plays a phase-change animation,
 * swaps in the phase-two move list and recomputes attack from move 25012's coefficient. OnExit
 * restores what moves may have changed: layer, body type, collider, drag, follow flags and the
 * collisions between layer 6 and layers 3 and 10.
 */
using BELTELIO;
using UnityEngine;

public class EnemyState_碧臂螂_攻击 : EnemyState_Boss
{
    private EnemyAI_碧臂螂 _Mono_碧臂螂;
    private DataInfo_Enemy招式数值 三连挥刃;
    private Vector2 _目标位置;
    private Vector2 _攻击方向;

    /// <summary>
    /// Drag is saved on enter so OnExit can put it back after a move changes it.
    /// </summary>
    private float _EnterDrag;

    private bool _跟随移动;

    private Vector2 _MoveDirSpeed;
    private float _血量百分比_2 = 0.66f;
    private bool _是2阶段;
    private bool _是2阶段第一次攻击;

    public override EnemyState_Base Init(Enemy_StateData_Base data)
    {
        _Mono_碧臂螂 = (EnemyAI_碧臂螂)data._Mono;
        三连挥刃 = BELTELIO_MonoSingleton<MyDataManager>.Instance._SOData_Enemy.F_招式数值(23001);
        return base.Init(data);
    }

    public override void OnUpdate()
    {
        if (_跟随移动)
        {
            // While following, velocity eases toward _MoveDirSpeed at a rate of deltaTime × 10.9
            // per frame instead of snapping.
            _Rb2D.velocity = Vector2.Lerp(_Rb2D.velocity, _MoveDirSpeed, Time.deltaTime * 10.9f);
        }
    }

    public override void OnEnter()
    {
        _跟随移动 = false;
        _Rb2D.velocity = Vector2.zero;
        _EnterDrag = _Rb2D.drag;
        // Stops coroutines a previous move left running before a new move starts.
        _Data._Mono组件.StopAllCoroutines();

        // Once phase two is set, later entries skip this block and go straight to a normal move.
        if (_是2阶段 == false)
        {
            if (_Data._Curr生命 < _Data._MaxHP * _血量百分比_2)
            {
                _Ani.Play("攻击_转阶段", 0, 0);
                _Data._Mono组件._Enemy出招控制器._List_招式名字 = _Mono_碧臂螂._List_招式名字_2;
                _Ani.SetFloat("阶段2", 1);

                //>>更新伤害值
                DataInfo_Enemy基础数值 基础数值 = BELTELIO_MonoSingleton<MyDataManager>.Instance._SOData_Enemy.F_基础数值((int)(_Data._Mono组件._EnemyID));
                float 伤害系数 = BELTELIO_MonoSingleton<MyDataManager>.Instance._SOData_Enemy.F_招式数值(25012)._伤害系数;
                // Example: base attack 20, coefficient 1.5, cycle bonus 1.2 gives 36.
                _Data._Atk = 基础数值._攻击力 * 伤害系数 * BELTELIO_MonoSingleton<MyDataManager>.Instance._周目加成;
                //更新攻击判断伤害值
                _Data._Mono组件._EnemyAni招式.F_招式_更新攻击方向_同步朝向();

                _Rb2D.velocity = Vector2.zero;

                //>>更新状态
                _是2阶段 = true;
                _是2阶段第一次攻击 = true;
                _Mono_碧臂螂._转阶段中 = true;
                // Returns without picking a move, so on this entry the phase-change animation
                // stands in for an attack.
                return;
            }
        }

        _Ani.Play(_Data._Mono组件._Enemy出招控制器.F_获得一个招式(), 0, 0);
    }

    public override void OnExit()
    {
        _Mono_碧臂螂._转阶段中 = false;
        _Data._Mono.gameObject.layer = 6;
        _Data._Mono组件.StopAllCoroutines();
        _跟随移动 = false;
        _Data._Mono组件._EnemyAni招式._跟随移动 = false;
        _Rb2D.bodyType = RigidbodyType2D.Dynamic;
        _Data._Mono组件._Co2D_自身碰撞器.enabled = true;
        _Rb2D.drag = _EnterDrag;

        Physics2D.IgnoreLayerCollision(6, 3, false);   //忽略物理层
        Physics2D.IgnoreLayerCollision(6, 10, false);   //忽略物理层
    }
}

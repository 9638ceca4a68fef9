/*
 * Dodge roll. On entry the rigidbody is launched at the roll speed, along the input direction or,
 * with no input, toward the facing side. While rolling, drag is zero, the player cannot be hit and
 * collisions between layers 6 and 3 are off; OnExit restores all three. A perfect-dodge flag is
 * raised on entry and cleared after 0.175 s in OnUpdate. The exit is left to base.OnUpdate through
 * _Timer (0.315 s) and _NextState.
 */
using DG.Tweening;
using UnityEngine;

public class PlayerState_翻滚 : Player_StateBase
{
    /// <summary>
    /// Drag read on entry so OnExit can put it back after the roll has run with zero drag.
    /// </summary>
    float _EnterDrag;
    float _完美闪避触发时间timer;

    public float _翻滚速度;
    /// <summary>
    /// Length in seconds of the perfect-dodge window. It is shorter than the 0.315 s roll, so only
    /// the first part of the roll counts.
    /// </summary>
    float _完美闪避触发时间 = 0.175f;

    public PlayerState_翻滚() : base()
    {
        _Data_Player_招式系数 = MyDataManager.F_Get_Player_招式系数(1012);
        _翻滚速度 = MyDataManager.Instance._SOData_Player.翻滚速度;
    }

    public override void OnEnter()
    {
        _EnterDrag = _Rb2D.drag;
        _Rb2D.drag = 0;
        _Rb2D.velocity = Vector2.zero;
        _Ani.Play(AniID._Player_翻滚);
        if (_Data._Dir == Vector2.zero)
        {
            _Rb2D.velocity = new Vector2((_Data._朝向右边 ? 1 : -1) * _翻滚速度, 0);
        }
        else
        {
            // _Dir is scaled as it is, so its length and _翻滚速度 together set the roll speed.
            _Rb2D.velocity = _Data._Dir * _翻滚速度;
        }

        _Data._触发完美闪避 = true;
        _Data._可以受击 = false;
        _完美闪避触发时间timer = _完美闪避触发时间;
        AudioManager.Instance.F_Play_SFX_玩家_跳跃_翻滚();
        _Timer = 0.315f;
        _NextState = Player_StateName_Type.正常移动;
        _Data._Curr气力 -= _Data_Player_招式系数._气力消耗;
        Physics2D.IgnoreLayerCollision(
            6,
        3,
        true
        );
    }


    public override void OnExit()
    {   
        Physics2D.IgnoreLayerCollision(
            6,
        3,
        false
        );
        _Rb2D.drag = _EnterDrag;
        _Data._触发完美闪避 = false;
        _Data._可以受击 = true;
    }

    public override void OnUpdate()
    {
        base.OnUpdate();
        _完美闪避触发时间timer -= Time.deltaTime;
        // The flag check makes the window close once. Later frames of the roll leave it false.
        if (_完美闪避触发时间timer <= 0 && _Data._触发完美闪避)
        {
            _Data._触发完美闪避 = false;
        }

    }
}

/*
 * Dodge state. On entry it zeroes drag and marks the player as not hittable. It launches at _闪避速度
 * along _Dir, or along facing if _Dir is zero, spends _闪避消耗神力, plays the dodge animation and
 * ignores collisions between layers 6 and 3. After _闪避持续时间 it changes to _NextState, which
 * defaults to 正常移动 and is overwritten by subclasses' input handlers. OnExit restores hittability,
 * drag 5 and the collisions.
 */
using BELTELIO;
using UnityEngine;

public class PlayerState_化形_闪避 : PlayerState_化形_Base
{
    /// <summary>
    /// The animation name is hashed once per instance, so Play takes an int instead of hashing the
    /// string on every dodge.
    /// </summary>
    public int _闪避动画名称 = Animator.StringToHash("闪避");
    protected TypeName_化形 _NextState;

    public override void OnEnter()
    {
        // With drag at zero the launch velocity stays constant for the whole dodge.
        _Data._Rb2D.drag = 0;
        _Data._不可受击状态 = true;
        _NextState = TypeName_化形.正常移动;

        _Data.F_Move_不播放动画();
        BELTELIO_MonoSingleton<AudioManager>.Instance.F_Play_SFX_广智闪避();
        if (_Data._Dir == Vector2.zero)
        {
            _Data._Rb2D.velocity = new Vector2((_Data._朝向右边 ? 1 : -1) * _Data._闪避速度, 0);
        }
        else
        {
            _Data._Rb2D.velocity = _Data._Dir * _Data._闪避速度;
        }
        _Data._Curr神力 -= _Data._闪避消耗神力;

        _Timer = _Data._闪避持续时间;
        _Data._Mono组件_化形._Ani.Play(_闪避动画名称);
        Physics2D.IgnoreLayerCollision(6, 3, true);
    }

    public override void OnExit()
    {
        _Data._不可受击状态 = false;
        _Data._Rb2D.drag = 5;
        Physics2D.IgnoreLayerCollision(6, 3, false);
    }

    public override void OnUpdate()
    {
        _Timer -= Time.deltaTime;
        if (_Timer <= 0)
        {
            F_化形_ChangeState(_NextState);
        }
    }
}

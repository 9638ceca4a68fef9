/*
 * Plays the weak or normal hit animation, pushes the player horizontally away from the attacker
 * and turns it using the attacker's offset. It then arms _Timer with the hit duration and
 * _NextState with 正常移动 for the base update.
 */
using DG.Tweening;
using UnityEngine;
using Vector2 = UnityEngine.Vector2;

public class PlayerState_受击 : Player_StateBase
{
    public override void OnEnter()
    {
        if (_Data._本次硬直是虚弱动作)
        {
            _Ani.Play(AniID._Player_虚弱动作);
        }
        else
        {
            _Ani.Play(AniID._Player_受击);
        }
        _Rb2D.drag = 5;
        _Rb2D.velocity = new Vector2(_Mono.transform.position.x - _Mono._BeAttack_Pos.x, 0).normalized *
                         _Mono._BeAttack_击退力度;
        _Mono组件._Player_蓄力特效.gameObject.SetActive(false);
        F_玩家转向(_Mono._BeAttack_Pos.x - _Mono.transform.position.x);

        // A stored duration of 0.05 or less is replaced by _默认受击时长, so the stun always lasts a
        // usable time.
        if (_Data._本次受击时长 <= 0.05f)
        {
            _Data._本次受击时长 = _Data._默认受击时长;
        }
        _Timer = _Data._本次受击时长;
        _NextState = Player_StateName_Type.正常移动;
    }

    public override void OnExit()
    {
    }

    public override void OnUpdate()
    {
        base.OnUpdate();
    }
}

/*
 * Starts a dodge roll: it zeroes drag and velocity, spawns an afterimage, plays the animation and
 * launches the body at the roll speed. The roll follows the input direction, or goes horizontally
 * toward the facing side when there is no input. For its 0.3 s timer, with 正常移动 as the next state,
 * the player cannot be hit and layers 6 and 3 ignore each other; OnExit restores both and the
 * drag.
 */
using DG.Tweening;
using BELTELIO;
using UnityEngine;

public class PlayerState_完美闪避 : Player_StateBase
{
    public float _翻滚速度;

    public PlayerState_完美闪避()
    {
        _翻滚速度 = MyDataManager.Instance._SOData_Player.翻滚速度;
    }

    public override void OnEnter()
    {
        // Zero drag keeps the roll velocity set below from being damped; OnExit puts drag back to
        // 5.
        _Rb2D.drag = 0;
        _Rb2D.velocity = Vector2.zero;
        GameObject.Instantiate(_Mono组件._GO_完美闪避残影Prefab, _Mono.transform.position, Quaternion.identity);
        _Ani.Play(AniID._Player_完美闪避);

        // 中心 >> 翻滚 根据朝向翻滚
        if (_Data._Dir == Vector2.zero)
        {
            _Rb2D.velocity = new Vector2((_Data._朝向右边 ? 1 : -1) * _翻滚速度, 0);
        }
        // 闪避 根据输入翻滚
        else
        {
            _Rb2D.velocity = _Data._Dir * _翻滚速度;
        }
        F_玩家转向(-_Rb2D.velocity.x);

        _Data._可以受击 = false;
        _Timer = 0.3f;
        _NextState = Player_StateName_Type.正常移动;

        // The combo window outlasts the roll by 0.3 s (0.3 + 0.3 = 0.6 s), so a light attack right
        // after the roll becomes 轻棍3.
        _Data._State_攻击连段_判定Timer = _Timer + 0.3f;
        _Data._State_攻击连段_判定 = Player_StateName_Type.轻棍3;

        AudioManager.Instance.F_Play_SFX_玩家_完美闪避();
        Physics2D.IgnoreLayerCollision(6, 3, true);
    }
    public override void OnExit()
    {
        Physics2D.IgnoreLayerCollision(6, 3, false);
        _Data._可以受击 = true;

        _Rb2D.drag = 5;
    }
    public override void OnUpdate()
    {
        base.OnUpdate();
    }
    public override void F_跳跃Down()
    {
        ChangeState(Player_StateName_Type.跳跃);
    }
    public override void F_轻攻击Down()
    {
        ChangeToState(Player_StateName_Type.轻棍3);
    }
    public override void F_重攻击Down()
    {
        ChangeState(Player_StateName_Type.蓄力);
    }
    public override void F_翻滚()
    {
        ChangeState(Player_StateName_Type.翻滚);
    }
}

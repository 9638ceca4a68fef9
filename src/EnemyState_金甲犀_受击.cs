/*
 * Hit state for the rhino boss: it turns toward the hit position, waits the boss's stagger
 * duration (3.8 s), then queues the long-horn move and switches to the attack state.
 */
using BELTELIO;
using UnityEngine;

public class EnemyState_金甲犀_受击 : EnemyState_Boss
{
    public int _AniID_受击 = Animator.StringToHash("受击");

    public override void OnEnter()
    {
        _Ani.Play(_AniID_受击);
        _Mono.transform.localScale = new Vector3(_Mono._BeAttack_Pos.x > _Mono.transform.position.x ? 1 : -1, 1, 1);

        _Timer = _Mono._受击僵直时长;
    }

    public override void OnExit()
    {
    }

    public override void OnUpdate()
    {
        _Timer -= Time.deltaTime;
        if (_Timer <= 0)
        {
            _Data._Mono组件._Enemy出招控制器.F_设置下一招固定招式("攻击_长角");
            ChangeState(EnemyStateName_Type.攻击);
        }
    }
}

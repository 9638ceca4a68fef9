/*
 * Plays the 滴滴 summon animation for its recorded length, then returns to 正常移动. A C_出租云 is spawned
 * at the player only if the animation ran to the end. Any cloud kept from the previous use is
 * dismissed on the next entry.
 */
using UnityEngine;

public class PlayerState_出租云 : Player_StateBase
{
    private C_出租云 _出租云;
    private bool _成功释放;

    public override void OnEnter()
    {
        _Rb2D.velocity = Vector2.zero;
        _Ani.Play(AniID._Player_滴滴);
        _Timer = _Data._Dict_AniName_time["滴滴"];
        _NextState = Player_StateName_Type.正常移动;

        _成功释放 = false;

        if (_出租云 != null)
        {
            _出租云.F_起飞后销毁();
            _出租云 = null;
        }
    }

    public override void OnExit()
    {
        // Exits started by other states leave _成功释放 false, so no cloud spawns.
        if (!_成功释放)
        {
            return;
        }
        _出租云 = GameObject.Instantiate(_Mono组件._C_出租云Prefab,
            _Mono组件.transform.position, Quaternion.identity);
    }

    public override void OnUpdate()
    {
        _Timer -= Time.deltaTime;
        if (_Timer <= 0)
        {
            _成功释放 = true;
            ChangeState(_NextState);
        }
    }
}

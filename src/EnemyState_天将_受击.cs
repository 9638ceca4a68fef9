/*
 * Runs the stun entered when the 天将 shield breaks. It plays 虚弱, knocks the enemy away from the hit
 * while turning it to face the hit, then waits for a time equal to the current stagger max before
 * returning to 站立. Leaving the state for any reason refills the shield to full and updates its
 * bar.
 */
using UnityEngine;

public class EnemyState_天将_受击 : EnemyState_狼剑客
{
    private EnemyAI_天将 _Mono_天将;
    private Enemy_StateData_鼠校尉 _Data_鼠校尉;

    public override EnemyState_Base Init(Enemy_StateData_Base data)
    {
        _Data_鼠校尉 = data as Enemy_StateData_鼠校尉;
        _Mono_天将 = data._Mono as EnemyAI_天将;
        return base.Init(data);
    }

    public override void OnEnter()
    {
        _Data._Curr僵直数值 = -999;
        _Ani.Play("虚弱");

        _Rb2D.velocity = new Vector2(_Mono.transform.position.x > _Mono._BeAttack_Pos.x ? 1 : -1, 0) * _Mono._BeAttack_击退力度;
        float x = Mathf.Abs(_Mono.transform.localScale.x);
        _Mono.transform.localScale = new Vector3(_Mono._BeAttack_Pos.x > _Mono.transform.position.x ? x : -x, x, x);
        // The stagger max doubles as the stun length in seconds.
        _Timer = _Data._Max僵直数值;
    }

    public override void OnExit()
    {
        _Data_鼠校尉._Curr生命_盾 = _Data_鼠校尉._护盾血量Max;
        _Data_鼠校尉.F_设置UI血量_盾(_Data_鼠校尉._Curr生命_盾, _Data_鼠校尉._护盾血量Max, true);
    }

    public override void OnUpdate()
    {
        _Timer -= Time.deltaTime;
        if (_Timer <= 0)
        {
            _Mono.ChangeState(EnemyStateName_Type.站立);
        }
    }
}

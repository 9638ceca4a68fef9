/*
 * Moves the boss diagonally at _MoveSpeed and, every 3 to 5 seconds, picks one of three events. It
 * triggers the 震荡波 animation, switches to 攻击 once enough waves have passed, or places the helper
 * near the player. After the helper's 0.7 seconds the boss strikes itself and enters 受击. The wave
 * counters are reset only in Init and when they fire, so they carry over between visits.
 */
using BELTELIO;
using UnityEngine;

public class EnemyState_蝜蝂_追击 : EnemyState_Boss
{
    private EnemyAI_蝜蝂 _Mono_蝜蝂;
    private int _震荡波次数_攻击;
    private int _震荡波次数_我来助你;
    private float _我来助你Timer;

    public override EnemyState_Base Init(Enemy_StateData_Base data)
    {
        base.Init(data);
        _Mono_蝜蝂 = (EnemyAI_蝜蝂)data._Mono;
        _震荡波次数_我来助你 = 0;
        return this;
    }
    public override void OnEnter()
    {
        _Rb2D.drag = 0;

        _Mono_蝜蝂._易伤 = false;
        _Mono_蝜蝂._在移动 = true;

        //移动方向
        _Mono_蝜蝂._MoveDir = (Random.value < 0.5f ? Vector2.right : Vector2.left).Rotate(Random.Range(30, 60) * (Random.value < 0.5f ? 1 : -1));
        _Rb2D.velocity = _Mono_蝜蝂._MoveDir * _Mono_蝜蝂._MoveSpeed;
        _Data._Mono.transform.localScale = new Vector3(_Mono_蝜蝂._MoveDir.x < 0 ? 1 : -1, 1, 1);

        _Timer = Random.Range(3f, 5f);

    }
    private void F_震荡波()
    {
        // Each threshold is re-rolled per call: the helper needs 3 or 4 waves, and 攻击 needs 4 to
        // 6. The helper check comes first.
        if (_震荡波次数_我来助你 >= Random.Range(3, 5))
        {
            _震荡波次数_我来助你 = 0;
            var 玩家位置 = (Vector2)GameManager.Instance._PC.transform.position;
            var 怪物位置 = (Vector2)_Mono.transform.position;

            Vector2 dir = (玩家位置 - 怪物位置).normalized;
            // The ray starts at the player and points away from the boss, turned -60 to 59, so the
            // helper lands beyond the player. With layer mask 1 << 11, only layer 11 colliders
            // stop it.
            Vector2 Dir = dir.Rotate(Random.Range(-60, 60));
            float distance = Random.Range(6f, 9f); // 射线长度，根据地图调整
            RaycastHit2D hit = Physics2D.Raycast(玩家位置, Dir, distance, 1 << 11);

            if (hit)
            {
                _Mono_蝜蝂._Tsf_我来助你.position = hit.point;
            }
            else
            {
                _Mono_蝜蝂._Tsf_我来助你.position = 玩家位置 + Dir * distance;
            }

            _Mono_蝜蝂._Tsf_我来助你.localScale = new Vector3(玩家位置.x < 怪物位置.x ? 1 : -1, 1, 1);
            _Mono_蝜蝂._Ani_我来助你.Play("我来助你");
            _我来助你Timer = 0.7f;
            BELTELIO_MonoSingleton<AudioManager>.Instance.F_Play_SFX_我来助你();


        }
        else if (_震荡波次数_攻击 >= Random.Range(4, 7))
        {
            _震荡波次数_攻击 = 0;
            ChangeState(EnemyStateName_Type.攻击);
        }
        else
        {
            _震荡波次数_我来助你++;
            _震荡波次数_攻击++;
            _Ani.SetTrigger("震荡波");
        }
    }
    public override void OnUpdate()
    {
        // Velocity is rewritten every frame, so a reflected _MoveDir from OnCollisionEnter2D takes
        // effect at once.
        _Rb2D.velocity = _Mono_蝜蝂._MoveDir * _Mono_蝜蝂._MoveSpeed;

        if (_我来助你Timer > 0)
        {
            _我来助你Timer -= Time.deltaTime;
            if (_我来助你Timer <= 0)
            {
                // Sends a tenth of one percent of max HP, and BeAttack multiplies it by 10 because
                // _易伤 is false here. For example, MaxHP 2000 gives 2, then 20 after the
                // multiplier, which is 1 percent of max HP.
                _Mono_蝜蝂.BeAttack(new AttackInfo(_Data._MaxHP * 0.1f / 10));
                ChangeState(EnemyStateName_Type.受击);
            }
        }



        _Timer -= Time.deltaTime;
        if (_Timer <= 0)
        {
            _Timer = Random.Range(3f, 5f);
            F_震荡波();

        }
    }
    public override void OnExit()
    {
        // Stops collision bounces once the boss leaves this state.
        _Mono_蝜蝂._在移动 = false;
    }
}

/*
 * Chase state that moves in short legs toward a point 1–3 units from the target, offset toward the
 * enemy's side, and re-enters itself to pick each new leg. Each sighted leg resets a five-leg
 * allowance and counts toward an attack, while each unsighted leg spends one. When a leg ends
 * after more than three sighted legs, with the target in attack range, it has a 55% chance to
 * attack.
 */
using UnityEngine;

public class EnemyState_狸侍长_追击 : EnemyState_狼剑客
{
    private float _Speed = 3f; // 移动速度
    private Vector2 _StartPos;

    private Vector2 _DirSpeed;

    private int _追击Count;
    private int _攻击Count;

    private EnemyAI_狸侍长 _Mono_狸侍长;

    public override EnemyState_Base Init(Enemy_StateData_Base data)
    {
        base.Init(data);
        _Mono_狸侍长 = (EnemyAI_狸侍长)_Mono;
        return this;
    }

    public override void OnEnter()
    {
        _Ani.Play("移动");
        if (_Mono_狸侍长._视野范围有敌人)
        {
            _追击Count = 5;
            _攻击Count++;
        }
        else
        {
            _追击Count--;
        }

        _StartPos = _Mono.transform.position;

        Vector2 targetPos = _Mono_狸侍长._目标位置;
        var toPos = targetPos + new Vector2((targetPos.x < _StartPos.x ? 1 : -1) * Random.Range(1f, 3f), Random.Range(-0.5f, 0.5f));

        float length = Mathf.Abs(_Mono.transform.localScale.x);
        _Mono.transform.localScale = new Vector3(targetPos.x > _StartPos.x ? length : -length, length, length);

        _Mono.F_判断撞墙次数是否增加(_StartPos, toPos, out var dir);

        _DirSpeed = dir * _Speed;
        _Mono组件._Tsf_移动目标.transform.position = toPos;
        if (_Mono_狸侍长._视野范围有敌人)
        {
            _Timer = Random.Range(0.5f, 0.8f);
        }
        else
        {
            _Timer = Random.Range(2f, 2.5f);
        }
    }

    public override void OnExit()
    {
    }

    public override void OnUpdate()
    {
        // _Timer falls at _Speed times real time. A sighted leg therefore lasts 0.5–0.8 / 3 ≈
        // 0.17–0.27 s, and an unsighted one 2–2.5 / 3 ≈ 0.67–0.83 s.
        _Timer -= Time.deltaTime * _Speed;

        _Rb2D.velocity = Vector2.Lerp(_Rb2D.velocity, _DirSpeed, Time.deltaTime * 10.9f);

        if (_Timer < 0)
        {
            if (_攻击Count > 3 && _Data._攻击范围有敌人 && Random.value < 0.55f)
            {
                _攻击Count = 0;
                _Mono.ChangeState(EnemyStateName_Type.攻击);
            }
            else if (_追击Count > 0)
            {
                _Mono.ChangeState(EnemyStateName_Type.追击);
            }
            else
            {
                _Mono.ChangeState(EnemyStateName_Type.站立);
            }
        }
    }
}

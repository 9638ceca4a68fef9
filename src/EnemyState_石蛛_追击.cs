/*
 * Chase step for 石蛛. Each entry picks a jittered point near the chase target, turns to face it and
 * stores a velocity toward it for the base chase update.
 */
using DG.Tweening;
using BELTELIO;
using UnityEngine;

public class EnemyState_石蛛_追击 : EnemyState_狼剑客_追击
{
    public override EnemyState_Base Init(Enemy_StateData_Base data)
    {
        // data._Mono must be an EnemyAI_石蛛, or the cast throws. _Speed is set before base.Init
        // runs.
        _Speed = ((EnemyAI_石蛛)data._Mono)._移动速度;
        return base.Init(data);
    }

    public override void OnEnter()
    {
        if (_Data._视野范围有敌人)
        {
            // Seeing the target refills the lost-sight budget to 5. Each entry without sight
            // subtracts _间隔 from it.
            _脱离视野后追击Time = 5;
        }
        else
        {
            _脱离视野后追击Time -= _间隔;
        }
        _累计追击判定次数++;
        _Ani.Play("移动");

        _StartPos = _Mono.transform.position;
        Vector2 startPos = _Data._Pos_追击目标位置;
        // The jitter lies inside a 6×3 ellipse because y is halved, so (4, 2) becomes (4, 1).
        Vector2 random = Random.insideUnitCircle * 6f;
        random.y *= 0.5f;
        _targetPos = startPos + random;

        _Mono.F_判断撞墙次数是否增加(_StartPos, _targetPos, out Vector2 dir);
        Vector3 s = _Mono.transform.localScale;
        // Facing follows the sign of dir.x, and y and z are forced to |s.x| to keep the scale
        // uniform.
        _Mono.transform.localScale = new Vector3(dir.x > 0 ? Mathf.Abs(s.x) : -Mathf.Abs(s.x), Mathf.Abs(s.x), Mathf.Abs(s.x));

        _DirSpeed = dir * _Speed;

        _Mono组件._Tsf_移动目标.transform.position = _targetPos;
        _Timer = _间隔;
    }
}

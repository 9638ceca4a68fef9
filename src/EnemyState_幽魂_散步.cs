/*
 * Wander state. It walks the ghost toward a point 6 units from its home position, on the opposite
 * side from where it currently stands, at 1 unit per second via Lerp and MovePosition. Seeing an
 * enemy or arriving switches to 站立.
 */
using UnityEngine;
using BELTELIO;
public class EnemyState_幽魂_散步 : EnemyState_Boss
{

    //移动的起始位置，移动的终止位置
    Vector2 _StartPos;
    Vector2 _targetPos;
    public float _Distance;
    float _Speed = 1f;
    public override void OnEnter()
    {
        _Ani.Play("移动");
        _StartPos = _Mono.transform.position;
        // Example: home (0,0) and current x = -2 give target (6,0). The target's y is home y, so
        // the path is about 8 units long.
        if (_StartPos.x < _Data._StartPos.x) _targetPos = _Data._StartPos + new Vector2(6, 0);
        else _targetPos = _Data._StartPos + new Vector2(-6, 0);
        _Mono.transform.localScale = new Vector3(_targetPos.x > _StartPos.x ? 1 : -1, 1f, 1f);
        _Mono组件._Tsf_移动目标.transform.position = _targetPos;
        _Distance = Vector2.Distance(_StartPos, _targetPos);
        _Timer = 0;
    }

    public override void OnExit()
    {
    }

    public override void OnUpdate()
    {
        if (_Data._视野范围有敌人)
        {
            _Mono.ChangeState(EnemyStateName_Type.站立);
            return;
        }
        // The timer grows by distance travelled, so _Timer / _Distance is the progress fraction
        // used for Lerp.
        _Timer += Time.deltaTime * _Speed;
        Vector2 currentPosition;
        if (_Timer <= _Distance)
        {
            // 线性插值
            currentPosition = Vector2.Lerp(_StartPos, _targetPos, _Timer / _Distance);
        }
        else
        {
            currentPosition = _targetPos;
            _Mono.ChangeState(EnemyStateName_Type.站立);
        }
        // 移动
        _Rb2D.MovePosition(currentPosition);
    }
}

/*
 * Patrol state that walks the enemy through the points of its LineRenderer path in order, looping
 * back to the first. Init copies the points and offsets them by the renderer's position. Each
 * entry picks the next point and publishes it as _巡逻目标位置. OnUpdate lerps toward that point,
 * leaving for 追击 on a sighting or for 站立 on arrival.
 */
using UnityEngine;

public class EnemyState_狸侍长_散步 : EnemyState_狼剑客
{
    private float _Speed = 2f; // 移动速度
    private Vector2 _StartPos;
    private EnemyAI_狸侍长 _Mono_狸侍长;
    private Vector3[] _巡逻路径;
    private int _当前巡逻路径目标点 = -1;
    private float _距离;

    public override EnemyState_Base Init(Enemy_StateData_Base data)
    {
        base.Init(data);
        _Mono_狸侍长 = (EnemyAI_狸侍长)_Mono;

        _巡逻路径 = new Vector3[_Mono_狸侍长._巡逻路径.positionCount];
        _Mono_狸侍长._巡逻路径.GetPositions(_巡逻路径);
        Vector3 offset = _Mono_狸侍长._巡逻路径.transform.position;
        for (int i = 0; i < _巡逻路径.Length; i++)
        {
            _巡逻路径[i] += offset;
        }
        return this;
    }

    public override void OnEnter()
    {
        _Ani.Play("移动");
        _StartPos = _Mono.transform.position;

        //获得目标位置
        if (_当前巡逻路径目标点 < 0)
        {
            _当前巡逻路径目标点 = 0;
        }
        else
        {
            // The first entry targets point 0; later entries advance by one and wrap, so with 3
            // points the order is 0, 1, 2, 0.
            _当前巡逻路径目标点++;
        }
        _当前巡逻路径目标点 = _当前巡逻路径目标点 % _巡逻路径.Length;
        _Mono_狸侍长._巡逻目标位置 = _巡逻路径[_当前巡逻路径目标点];

        float length = Mathf.Abs(_Mono.transform.localScale.x);
        _Mono.transform.localScale = new Vector3(_Mono_狸侍长._巡逻目标位置.x > _StartPos.x ? length : -length, length, length);
        _距离 = (_Mono_狸侍长._巡逻目标位置 - _StartPos).magnitude;

        _Timer = 0;
        _Mono组件._Tsf_移动目标.transform.position = _Mono_狸侍长._巡逻目标位置;
    }

    public override void OnExit()
    {
    }

    public override void OnUpdate()
    {
        _Timer += Time.deltaTime * _Speed;
        _Rb2D.velocity = Vector2.zero;
        // _Timer accumulates time × speed, i.e. distance travelled, so _Timer / _距离 is the
        // fraction of the way covered; 4 units at speed 2 takes 2 s.
        _Rb2D.MovePosition(Vector2.Lerp(_StartPos, _Mono_狸侍长._巡逻目标位置, _Timer / _距离));

        if (_Mono_狸侍长._视野范围有敌人)
        {
            ChangeState(EnemyStateName_Type.追击);
        }

        if (_Timer >= _距离)
        {
            ChangeState(EnemyStateName_Type.站立);
        }
    }
}

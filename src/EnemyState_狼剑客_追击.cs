/*
 * Shared chase state that moves in legs of _间隔 seconds toward a point 1–3 units beside the target,
 * re-entering itself each leg. F_计算攻击欲望 turns the data's chase-time range into a random number of
 * legs, and each entry adds one to the count. Once that number is passed with the target in sight
 * and in attack range, the state switches to 攻击 and draws a new number. Out of sight it keeps
 * chasing for roughly 5 s of legs before standing.
 */
using UnityEngine;

public class EnemyState_狼剑客_追击 : EnemyState_狼剑客
{
    protected Vector2 _targetPos;
    protected Vector2 _StartPos;
    protected Vector2 _DirSpeed;

    public float _Speed = 4f; // 移动速度
    protected float 期望 = 5f;
    protected float _间隔 = 0.33f; // 更新间隔
    protected int _累计追击判定次数;
    //每( UnityEngine.Random.Range(_1,_2) * _间隔)秒判断1次是否出手攻击
    protected int _1 = 5;
    protected int _2 = 10;
    protected int _判断X次后出手; 
    protected float _脱离视野后追击Time;

    public override EnemyState_Base Init(Enemy_StateData_Base data)
    {
        base.Init(data);
        F_计算攻击欲望();
        return this;
    }

    /// <summary>
    /// 计算并设置攻击欲望，每个人追击时可能被选中的循环
    /// </summary>
    public void F_计算攻击欲望()
    {
        //(int1 + int2) * _间隔 / 2f = _追击时间_x 和 _追击时间_y 的平均值
        _1 = (int)(_Data._追击时间_x / _间隔) + 1;
        _2 = (int)(_Data._追击时间_y / _间隔) + 1;
        _累计追击判定次数 = 0;
        _判断X次后出手 = Random.Range(_1, _2);
    }

    /// <summary>
    /// 每个人追击时可能被选中的循环
    /// </summary>
    /// <returns></returns>
    protected bool F_判断出手()
    {
        // The comparison is strictly greater, so with a draw of 4 an attack first becomes possible
        // at the check after the fifth entry.
        if (_累计追击判定次数 > _判断X次后出手)
        {
            _累计追击判定次数 = 0;
            _判断X次后出手 = Random.Range(_1, _2);
            return true;
        }
        return false;
    }

    public override void OnEnter()
    {
        if (_Data._视野范围有敌人)
        {
            _脱离视野后追击Time = 5;
        }
        else
        {
            // Each unsighted leg drains 0.33 from 5, so chasing continues for 15 unsighted legs
            // and stops on the 16th.
            _脱离视野后追击Time -= _间隔;
        }

        _累计追击判定次数++;

        _Ani.Play("移动");
        _StartPos = _Mono.transform.position;

        Vector2 targetPos = _Data._Pos_追击目标位置;
        _targetPos = targetPos + new Vector2((targetPos.x < _StartPos.x ? 1 : -1) * Random.Range(1f, 3f), Random.Range(-0.5f, 0.5f));

        _Mono.F_判断撞墙次数是否增加(_StartPos, _targetPos, out var dir);
        float length = Mathf.Abs(_Mono.transform.localScale.x);
        _Mono.transform.localScale = new Vector3(dir.x > 0 ? length : -length, length, length);


        _DirSpeed = dir * _Speed;
        _Mono组件._Tsf_移动目标.transform.position = _targetPos;
        _Timer = _间隔;
    }

    public override void OnExit()
    {
    }

    public override void OnUpdate()
    {
        _Timer -= Time.deltaTime;
        _Rb2D.velocity = Vector2.Lerp(_Rb2D.velocity, _DirSpeed, Time.deltaTime * 10.9f);

        if (_Timer < 0)
        {
            if (_Data._视野范围有敌人)
            {
                if (_Data._攻击范围有敌人 && F_判断出手())
                {
                    _Mono.ChangeState(EnemyStateName_Type.攻击);
                    return;
                }
                else
                {
                    _Mono.ChangeState(EnemyStateName_Type.追击);
                }
            }
            else if (_脱离视野后追击Time > 0)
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

/*
 * Each entry counts one check, faces the target, and either stands still within 6 units or heads
 * for a point beside the target. After _间隔 seconds it requests 攻击 once the count exceeds _判断X次后出手,
 * and otherwise requests 追击 again.
 */
using UnityEngine;

public class EnemyState_蜘蛛二姐_追击 : EnemyState_Boss_追击
{
    public override void OnEnter()
    {
        _累计追击判定次数++;

        Vector2 pos1 = _Mono.transform.position;
        Vector2 pos2 = _Data._Pos_追击目标位置;

        _Timer = _间隔;
        _Mono.transform.localScale = new Vector3(pos2.x > pos1.x ? 1 : -1, 1, 1);

        // 具有攻击距离就有特殊判定
        if (Vector2.Distance(pos1, pos2) < 6)
        {
            _Ani.Play("站立");
            _MoveDirSpeed = Vector2.zero;
            return;
        }

        // 不足攻击距离则移动
        _Ani.Play("移动");
        // The point lies 3 to 5 units on the owner's side of the target. Owner at x 10 and target
        // at x 0 give x between 3 and 5, with y within 0.5.
        Vector2 target = pos2 + new Vector2((pos2.x < pos1.x ? 1 : -1) * Random.Range(3f, 5f), Random.Range(-0.5f, 0.5f));
        _MoveDirSpeed = (target - pos1).normalized * _MoveSpeed;
        _Mono组件._Tsf_移动目标.transform.position = target;
    }
    public override void OnExit()
    {
    }
    public override void OnUpdate()
    {
        _Timer -= Time.deltaTime;
        // Velocity eases toward _MoveDirSpeed each frame rather than snapping to it.
        _Rb2D.velocity = Vector2.Lerp(_Rb2D.velocity, _MoveDirSpeed, Time.deltaTime * 10.9f);
        if (_Timer <= 0)
        {
            if (F_判断出手()) 
            {
                _Mono.ChangeState(EnemyStateName_Type.攻击); 
            } 
            else 
            {
                _Mono.ChangeState(EnemyStateName_Type.追击); 
            }
        }
    }

    bool F_判断出手()
    {
        if (_累计追击判定次数 > _判断X次后出手)
        {
            // Resets the count and draws a new threshold from _1 and _2.
            _累计追击判定次数 = 0;
            _判断X次后出手 = Random.Range(_1, _2);
            return true;
        }
        return false;
    }
}

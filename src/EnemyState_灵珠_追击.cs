/*
 * A chase state for 灵珠 that uses the 移动_左右_2 animation. On entry it either stays still within 6
 * units of the target or heads for a point beside it.
 */
using UnityEngine;

public class EnemyState_灵珠_追击 : EnemyState_Boss_追击
{
    public EnemyState_灵珠_追击(float moveSpeed) : base(moveSpeed)
    {
        _AniID_移动 = Animator.StringToHash("移动_左右_2");
    }
    public override void OnEnter()
    {
        _累计追击判定次数++;
        var pPos = (Vector2)_Mono.transform.position;
        var tPos = (Vector2)_Data._Pos_追击目标位置;
        _Timer = _间隔;
        _Mono.transform.localScale = new Vector3(tPos.x > pPos.x ? 1 : -1, 1, 1);
        if (Vector2.Distance(pPos, tPos) < 6f)
        {
            _Ani.SetFloat("移动速度", 0f);
            _MoveDirSpeed = Vector2.zero;
        }
        else
        {
            _Ani.SetFloat("移动速度", 1f);
            _Ani.Play(_AniID_移动);
            // The point lies 3 to 5 units past the target on the boss's side, with a vertical
            // jitter of ±0.5. For a target to the boss's left, the offset goes to the target's
            // right.
            Vector2 v1 = tPos + new Vector2((tPos.x < pPos.x ? 1 : -1) * Random.Range(3f, 5f), Random.Range(-0.5f, 0.5f));
            _MoveDirSpeed = ((v1 - pPos).normalized) * _MoveSpeed;
            _Mono组件._Tsf_移动目标.transform.position = v1;
        }
    }
}

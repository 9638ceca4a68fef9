/*
 * Pursuit for 大呱呱 that either jumps in a random direction for 0.33 s or stands facing the target
 * for _间隔. It counts each entry, and when the timer ends it attacks once the count beats a random
 * threshold. Otherwise it asks for 追击 again.
 */
using UnityEngine;

/// <summary>
/// 大呱呱_状态_追击
/// </summary>
public class EnemyState_大呱呱_追击 : EnemyState_Boss_追击
{
    /// <summary>
    /// Starts at 0, so one standing entry is needed first. After a jump it is set to 8, so nine
    /// standing entries pass before the next possible jump.
    /// </summary>
    int _前X次有跳跃;

    public override void OnEnter()
    {
        _累计追击判定次数++;
        if (_前X次有跳跃<0&&Random.value<0.4f)
        {
            _前X次有跳跃 = 8;
            _Ani.Play("跳跃");
            // The direction lies inside the unit circle, so the speed is up to 40. Facing follows
            // the sign of x.
            var normal = Random.insideUnitCircle;
            float scaleX= Mathf.Abs(_Mono.transform.localScale.x);
            _Mono.transform.localScale = new Vector3(normal.x>0? scaleX: -scaleX, scaleX, scaleX);
                _Rb2D.velocity = normal*40;
            _Timer = 0.33f;
        }
        else
        {
            _Ani.Play("站立");
            _Rb2D.velocity = Vector2.zero;
                _前X次有跳跃--;
            _Timer = _间隔;
            Vector2 pos = _Mono.transform.position;
            Vector2 posT = _Data._Pos_追击目标位置;
            float scaleX = Mathf.Abs(_Mono.transform.localScale.x);
            _Mono.transform.localScale =
                new Vector3(posT.x > pos.x ? scaleX : -scaleX, scaleX, scaleX);
        }
       
    }

    public override void OnExit()
    {
        _Ani.Play("站立");

    }

    public override void OnUpdate()
    {
        _Timer -= Time.deltaTime;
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

    /// <summary>
    /// 判断出手
    /// </summary>
    /// <returns></returns>
    private bool F_判断出手()
    {

        // Beating the random threshold resets the count and attacks.
        if (_累计追击判定次数 > Random.Range(_1, _2))
        {
            _累计追击判定次数 = 0;
            return true;
        }



        return false;


    }
}

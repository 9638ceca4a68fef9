/*
 * Chase state. Each entry aims at a point 1.5–4 units from the target on the ghost's own side,
 * with ±0.5 vertical jitter. For 1–1.5 s it steers velocity toward that point at 2.25 units/s if
 * the point was under 2 units away, otherwise at 4. When time runs out it picks chase again or
 * attack. The try counter and distance sum persist across entries and reset only when attack is
 * chosen.
 */
using UnityEngine;

public class EnemyState_幽魂_追击 : EnemyState_Boss
{
    Vector2 _targetPos;
    Vector2 _StartPos;
    public float _Distance;
    float _Speed = 2f;

    float _Speed1 = 2.25f;//用于靠近玩家 
    float _Speed2 = 4f; //远距离冲向玩家


    float _累计判定距离;
    int _累计判定次数;
    public override void OnEnter()
    {
        if (!_Data._视野范围有敌人)
        {
            _Mono.ChangeState(EnemyStateName_Type.站立);
            return;
        }

        _Ani.Play("移动");


        _StartPos = _Mono.transform.position;

        Vector2 TargetPos = _Data._Pos_追击目标位置;//得到玩家位置 
        //准确追击：更新自己和玩家的位置，然后冲向玩家。
        _targetPos = TargetPos + new Vector2((TargetPos.x < _StartPos.x ? 1 : -1) * Random.Range(1.5f, 4f), Random.Range(-0.5f, 0.5f));
        _Mono.transform.localScale = new Vector3(TargetPos.x < _StartPos.x ? 1 : -1, 1f, 1f);
        _Mono组件._Tsf_移动目标.transform.position = _targetPos;


        _Distance = Vector2.Distance(_StartPos, _targetPos);

        if (_Data._视野范围有敌人)
        {
            _Timer = Random.Range(1f, 1.5f);
        }
        else
        {
            _Timer = Random.Range(0.75f, 1f);
        }
        if (_Distance < 2f) _Speed = _Speed1;
        else _Speed = _Speed2;

        _累计判定次数++;
        // Each entry adds at most 5, so distances 6 and 4 sum to 9.
        _累计判定距离 += Mathf.Clamp(_Distance, 0, 5f);
    }

    public override void OnExit()
    {
    }

    public override void OnUpdate()
    {


        _Timer -= Time.deltaTime;
        //追击时间是有限的
        if (_Timer > 0)
        {
            // _Distance is measured once at entry, while steering uses the current Rigidbody
            // position every frame.
            Vector2 velocity = _Speed * (_targetPos - _Rb2D.position).normalized;
            //速度插值
            _Rb2D.velocity = Vector2.Lerp(_Rb2D.velocity, velocity, Time.deltaTime * 10.9f);
        }
        else
        {
            EnemyStateName_Type type = EnemyStateName_Type.追击;
            //80%概率进行判断，累计判定次数或距离达到条件则进入攻击
            if (Random.value < 0.8)
            {
                // Attack needs 4 entries, or a sum of 20 or more with this entry's distance over
                // 3, or a sum of 5 or more with it under 3. Example: sums of 5 + 1.2 = 6.2 with a
                // current distance of 1.2 qualify. Even when these hold, 20% of timeouts still
                // choose chase.
                if (_累计判定次数 >= 4 || (_累计判定距离 >= 20f && _Distance > 3f) || (_累计判定距离 >= 5f && _Distance < 3f))
                {
                    _累计判定次数 = 0;
                    _累计判定距离 = 0f;
                    type = EnemyStateName_Type.攻击;
                }
            }
            _Mono.ChangeState(type);
        }



    }
}

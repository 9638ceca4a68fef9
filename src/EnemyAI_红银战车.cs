/*
 * Runs a boss that waits in 站立 for a random time, then attacks if an enemy is in view. The attack
 * enables its hitbox and lobs a random number of fireballs around the chase target; each fireball
 * spawns an explosion hitbox where it lands. EnemyAI_红银战车 holds the tuning values and prefabs,
 * which the attack state reads through a typed reference.
 */
using System.Collections;
using UnityEngine;


public class EnemyAI_红银战车 : EnemyAI_Boss
{
    public Vector2 _发射间隔 = new Vector2(3, 5);
    /// <summary>
    /// Cor_喷火 uses the int Random.Range, which excludes y, so (4, 6) fires 4 or 5 shells.
    /// </summary>
    public Vector2Int _发射数量 = new Vector2Int(4, 6);

    /// <summary>
    /// This is the upper bound of the random offset around the target, before the offset's y is
    /// scaled to 60%.
    /// </summary>
    public float _定位半径 = 5;

    public Transform _Tsf_发射点;

    public Enemy_火焰山_天降火球特效 _火焰弹_Prefab;
    public C_攻击判断 _火焰弹爆炸伤害_Prefab;

    /// <summary>
    /// _Ani_运动曲线_高位 is used for targets at or above the launch point, and this one for targets
    /// below it.
    /// </summary>
    public AnimationCurve _Ani_运动曲线;
    public AnimationCurve _Ani_运动曲线_高位;

    public override void BeAttack(AttackInfo attackInfo)
    {
        attackInfo.atk_击退力度 = 0;//Boss取消击退
        base.BeAttack(attackInfo);    //执行攻击
    }
    public override void F_添加状态()
    {
        _FSM.AddState(EnemyStateName_Type.受击, new EnemyState_红银战车_受击().Init(_Data));
        _FSM.AddState(EnemyStateName_Type.死亡, new EnemyState_红银战车_死亡().Init(_Data));
        _FSM.AddState(EnemyStateName_Type.站立, new EnemyState_红银战车_站立().Init(_Data));
        _FSM.AddState(EnemyStateName_Type.攻击, new EnemyState_红银战车_攻击().Init(_Data));
    }
}


public class EnemyState_红银战车_受击 : EnemyState_Boss_受击
{
    /// <summary>
    /// Plays the hit animation and sets the timer only; no velocity is applied here.
    /// </summary>
    public override void OnEnter()
    {
        _Ani.Play(_AniID_受击);
        _Timer = _Mono._受击僵直时长;
    }
}

public class EnemyState_红银战车_死亡 : EnemyState_Boss_死亡
{
    public override void OnEnter()
    {
        _Data._Is死亡 = true;
        MyDataManager.Instance.F_击败Boss((int)_Mono组件._EnemyID);
        _Mono_Boss.F_Action_Boss死亡();
        _Mono.StartCoroutine(Cor_死亡());
    }
}


public class EnemyState_红银战车_站立 : EnemyState_Boss_站立
{
    public override void F_计算攻击欲望()
    {
        // The stand and chase ranges are summed, so the wait is drawn between the two sums; e.g.
        // 站立 1–2 and 追击 2–3 give 3–5 s.
        _1 = _Data._站立时间_x + _Data._追击时间_x;
        _2 = _Data._站立时间_y + _Data._追击时间_y;
    }

    public override void OnEnter()
    {
        _Ani.Play(_AniID_站立);
        _Rb2D.velocity = Vector2.zero;
        _Timer = UnityEngine.Random.Range(_1, _2);
    }

    public override void OnUpdate()
    {
        _Timer -= Time.deltaTime;

        //攻击
        if (_Timer <= 0)
        {
            if (_Data._视野范围有敌人)
            {
                ChangeState(EnemyStateName_Type.攻击);
            }
            else
            {
                // With no enemy in view it changes to 站立 again instead of attacking.
                ChangeState(EnemyStateName_Type.站立);
            }
        }
    }

}

public class EnemyState_红银战车_攻击 : EnemyState_Boss
{
    private EnemyAI_红银战车 _Mono_红银战车;

    public override EnemyState_Base Init(Enemy_StateData_Base data)
    {
        // data._Mono must be an EnemyAI_红银战车; otherwise the reference is null.
        _Mono_红银战车 = data._Mono as EnemyAI_红银战车;
        return base.Init(data);
    }

    public override void OnEnter()
    {
        _Rb2D.velocity = Vector2.zero;
        _Data._Mono组件.StopAllCoroutines();
        F_攻击();
    }
    public override void OnExit()
    {
        _Data._Mono组件.StopAllCoroutines();
    }

    void F_攻击()
    {
        _Mono组件.StartCoroutine(Cor_喷火());
    }

    IEnumerator Cor_喷火()
    {
        _Ani.Play("攻击");
        _Mono组件._C_攻击判断._伤害 = _Mono._Data._Atk;
        _Rb2D.velocity = Vector2.zero;
        //起火
        _Mono组件._C_攻击判断.gameObject.SetActive(true);
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.25f));//子状态可以配置等待
        int ranCount = UnityEngine.Random.Range(_Mono_红银战车._发射数量.x, _Mono_红银战车._发射数量.y);
        for (int i = 0; i < ranCount; i++)
        {
            // The target is read again for each shell, so later shells follow a moving target.
            Vector2 目标位置 = _Data._Pos_追击目标位置;
            // The offset is a random point in the unit circle times 0.5 up to the radius, then y
            // times 0.6: an offset of (0,5) becomes (0,3).
            Vector2 rand = UnityEngine.Random.insideUnitCircle * UnityEngine.Random.Range(0.5f, _Mono_红银战车._定位半径);
            rand.y *= 0.6f;
            目标位置 += rand;//随机目标位置
            Vector2 目标位置底部 = _Mono_红银战车._Tsf_发射点.position;
            // The shell is created at the uncorrected target. The correction below changes only
            // what F_Init_生成 and the explosion use.
            var 天降火焰弹 = UnityEngine.Object.Instantiate(_Mono_红银战车._火焰弹_Prefab, 目标位置, Quaternion.identity);
            // Targets within 0.5 of the launch point's height are moved to exactly 0.5 above or
            // below it; e.g. launch y 2 and target y 1.8 give 1.5.
            if (Mathf.Abs(目标位置.y - 目标位置底部.y) < 0.5f)
            {//目标太近的矫正
                if (目标位置.y < 目标位置底部.y)
                {
                    目标位置.y = 目标位置底部.y - 0.5f;
                }
                else 目标位置.y = 目标位置底部.y + 0.5f;
            }
            if (目标位置.y >= 目标位置底部.y)
            {//目标位置按照在人之上或之下来控制生成方式
                天降火焰弹.F_Init_生成(目标位置, 目标位置底部, _Mono_红银战车._Ani_运动曲线_高位);
            }
            else
            {
                天降火焰弹.F_Init_生成(目标位置, 目标位置底部, _Mono_红银战车._Ani_运动曲线);
            }
            // 目标位置 is declared inside the loop, so each callback spawns its explosion at its own
            // shell's corrected target.
            天降火焰弹.F_发射_结束后销毁(() =>
            {
                if (天降火焰弹 != null && 天降火焰弹.gameObject != null)
                {
                    var hit = GameObject.Instantiate(_Mono_红银战车._火焰弹爆炸伤害_Prefab, 目标位置, Quaternion.identity);
                    hit._伤害 = _Data._Atk;
                }
            });
            // Shells are 0.1 to 0.35 s apart; the state returns to 站立 0.4 s after the last one.
            yield return new WaitForSeconds(UnityEngine.Random.Range(0.1f, 0.35f));
        }
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.4f));
        _Mono.ChangeState(EnemyStateName_Type.站立);
    }
}

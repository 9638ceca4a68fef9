/*
 * An attack state that, on entry, picks one of five combo patterns at random, or a fixed one when
 * the AI's _开启固定出招 is on. It plays the chosen pattern as a chain of nested coroutines on the AI's
 * MonoBehaviour, then switches back to standing. Each step plays a clip, writes damage and
 * knockback from a move table into the AI's hit component, re-aims at the chase target and sets a
 * velocity for a fixed time. Dashes zero the drag and turn off collisions between layer 6 and
 * layers 3 and 10. OnExit undoes those settings, clears the air and dash flags and destroys any
 * thrown projectiles.
 */
using System.Collections;
using System.Collections.Generic;
using BELTELIO;
using UnityEngine;

public class EnemyState_黑手道人_攻击 : EnemyState_Boss
{
    /// <summary>
    /// Holds a cast of the shared data's _Mono, used to reach the fields and prefab this boss adds.
    /// </summary>
    private EnemyAI_黑手道人 _Mono_黑手道人;

    // 招式数值（_SOData_Enemy）
    private DataInfo_Enemy招式数值 冲刺;
    private DataInfo_Enemy招式数值 冲刺斩;
    private DataInfo_Enemy招式数值 二连;
    private DataInfo_Enemy招式数值 空中飞刀;
    private DataInfo_Enemy招式数值 挥刀斩;
    private DataInfo_Enemy招式数值 旋风斩;
    private DataInfo_Enemy招式数值 八字斩;
    private DataInfo_Enemy招式数值 挥刃斩;
    private DataInfo_Enemy招式数值 跳跃斩;

    private Vector2 _目标位置;
    private Vector2 _攻击方向;
    /// <summary>
    /// Holds the drag seen on entry. Each dash sets drag to 0 and restores it from here, and OnExit
    /// restores it too.
    /// </summary>
    private float   _EnterDrag;
    private int     _攻击序号;
    /// <summary>
    /// Filled with 1 to 5 in the constructor; each entry matches one case of the switch in Cor_攻击.
    /// </summary>
    private List<int> _出招序号表;

    private int _x次攻击内不会重复出升空;

    /// <summary>
    /// Holds the unclamped player position at the first throw; the landing dash in part _3 measures
    /// its length to this point.
    /// </summary>
    private Vector2 第一把飞刀位置;
    /// <summary>
    /// Kept so part _3 and OnExit can destroy the two spawned projectiles.
    /// </summary>
    private GameObject go_飞刀1;
    private GameObject go_飞刀2;

    public override EnemyState_Base Init(Enemy_StateData_Base data)
    {
        // Throws an InvalidCastException if the owning _Mono is not an EnemyAI_黑手道人.
        _Mono_黑手道人 = (EnemyAI_黑手道人)data._Mono;

        // Move values are looked up by numeric id once, when the state is built, and reused on
        // every entry.
        冲刺    = MyDataManager.Instance._SOData_Enemy.F_招式数值(15001);
        冲刺斩  = MyDataManager.Instance._SOData_Enemy.F_招式数值(15002);
        二连    = MyDataManager.Instance._SOData_Enemy.F_招式数值(15003);
        空中飞刀 = MyDataManager.Instance._SOData_Enemy.F_招式数值(15004);
        挥刀斩  = MyDataManager.Instance._SOData_Enemy.F_招式数值(15005);
        旋风斩  = MyDataManager.Instance._SOData_Enemy.F_招式数值(15006);
        八字斩  = MyDataManager.Instance._SOData_Enemy.F_招式数值(15007);
        挥刃斩  = MyDataManager.Instance._SOData_Enemy.F_招式数值(15008);
        跳跃斩  = MyDataManager.Instance._SOData_Enemy.F_招式数值(15009);

        _x次攻击内不会重复出升空 = 3;

        return base.Init(data);
    }

    public override void OnEnter()
    {
        // Velocity is cleared before the drag is sampled, so the combo starts from rest.
        _Rb2D.velocity = Vector2.zero;
        _EnterDrag = _Rb2D.drag;

        // Stops coroutines still running on the component, so an earlier combo cannot keep writing
        // velocity alongside the new one.
        _Data._Mono组件.StopAllCoroutines();
        _Mono组件.StartCoroutine(Cor_攻击());
    }

    public override void OnExit()
    {
        // Coroutines are stopped first, so no later combo step can switch the dash overrides back
        // on after they are reset below.
        _Data._Mono组件.StopAllCoroutines();
        _Mono_黑手道人._冲刺中 = false;
        _Mono_黑手道人._空中 = false;
        if (go_飞刀1 != null) Object.Destroy(go_飞刀1);
        if (go_飞刀2 != null) Object.Destroy(go_飞刀2);
        go_飞刀1 = null;
        go_飞刀2 = null;
        _Rb2D.drag = _EnterDrag;
        Physics2D.IgnoreLayerCollision(6, 3, false);  // 恢复与层3的碰撞
        Physics2D.IgnoreLayerCollision(6, 10, false); // 恢复与层10的碰撞
    }

    public override void OnUpdate() { }

    private IEnumerator Cor_攻击()
    {
        // Picks from { 1, 2, 3, 4, 5 }, and a fixed index overrides the pick. A value outside 1 to
        // 5 matches no case and goes straight to standing.
        _攻击序号 = _出招序号表.GetRandom();
        if (_Mono_黑手道人._开启固定出招)
        {
            _攻击序号 = _Mono_黑手道人._固定出招序号;
        }

        switch (_攻击序号)
        {
            case 1: // 冲刺 / 冲刺或冲刺斩 / 冲刺 / 二连
                yield return _Mono组件.StartCoroutine(Cor_冲刺(5));

                // The second dash is a plain dash 60% of the time and a dash slash otherwise.
                // Either one overshoots the target by 5 units.
                if (Random.value < 0.6f)
                {
                    yield return _Mono组件.StartCoroutine(Cor_冲刺(5));
                }
                else
                {
                    yield return _Mono组件.StartCoroutine(Cor_冲刺斩(5));
                }

                // The last dash overshoots by only 3 units before the two-hit finisher.
                yield return _Mono组件.StartCoroutine(Cor_冲刺(3));
                yield return _Mono组件.StartCoroutine(Cor_二连());
                break;

            case 2: // 空中飞刀 + 冲刺挥刀斩
                // The three parts share 第一把飞刀位置, go_飞刀1/2 and _攻击方向 through fields, so they must
                // run in this order.
                yield return _Mono组件.StartCoroutine(Cor_空中飞刀接冲刺挥刀斩_1());
                yield return _Mono组件.StartCoroutine(Cor_空中飞刀接冲刺挥刀斩_2());
                yield return _Mono组件.StartCoroutine(Cor_空中飞刀接冲刺挥刀斩_3());
                yield return _Mono组件.StartCoroutine(Cor_冲刺斩(3));
                yield return _Mono组件.StartCoroutine(Cor_二连());
                break;

            case 3: // 旋风斩
                yield return _Mono组件.StartCoroutine(Cor_旋风斩_起手());
                yield return _Mono组件.StartCoroutine(Cor_旋风斩_中间());
                yield return _Mono组件.StartCoroutine(Cor_旋风斩_中间());
                yield return _Mono组件.StartCoroutine(Cor_旋风斩_中间());
                // Three middle spins always play, a fourth plays with 50% chance, then 0.33 s of
                // recovery follows.
                if (Random.value < 0.5f)
                {
                    yield return _Mono组件.StartCoroutine(Cor_旋风斩_中间());
                }
                yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.33f));
                break;

            case 4: // 旋风斩起手接八字斩
                yield return _Mono组件.StartCoroutine(Cor_旋风斩_起手());
                yield return _Mono组件.StartCoroutine(Cor_旋风二连斩接八字斩());
                break;

            case 5: // 挥刃跳跃斩
                // The whole move is one clip, while the code re-aims and resets speed at each
                // beat. Changing a wait shifts the movement against the animation.
                _Ani.Play("攻击_挥刃跳跃斩", 0, 0);
                _Mono组件._C_攻击判断._伤害     = _Mono._Data._Atk * 挥刃斩._伤害系数;
                _Mono组件._C_攻击判断._击退力度 = 挥刃斩._击退力度;
                _Rb2D.velocity = Vector2.zero;
                F_更新攻击方向();

                yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.33f));

                F_更新攻击方向();
                _Rb2D.velocity = _攻击方向 * 45f;
                yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.42f));

                F_更新攻击方向();
                _Rb2D.velocity = _攻击方向 * 21f;
                yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.25f));

                F_更新攻击方向();
                _Rb2D.velocity = _攻击方向 * 38f;
                yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.33f));

                F_更新攻击方向();
                _Rb2D.velocity = _攻击方向 * 26f;

                // The values switch to 跳跃斩 after 0.33 + 0.42 + 0.25 + 0.33 = 1.33 s, so hits after
                // this beat use the new values.
                _Mono组件._C_攻击判断._伤害     = _Mono._Data._Atk * 跳跃斩._伤害系数;
                _Mono组件._C_攻击判断._击退力度 = 跳跃斩._击退力度;
                yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.58f));

                F_更新攻击方向();
                _Rb2D.velocity = _攻击方向 * 45f;
                yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.72f));

                F_更新攻击方向();
                _Rb2D.velocity = _攻击方向 * 26f;
                yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.45f));
                break;
        }

        // Reached after every case, including an unmatched index.
        _Mono.ChangeState(EnemyStateName_Type.站立);
    }

    // ============================= 工具 =============================

    private void F_更新攻击方向()
    {
        // Faces the target by flipping x scale. If the target is exactly on the boss, normalized
        // gives zero, so facing becomes -1 and velocities below are zero.
        _目标位置 = _Data._Pos_追击目标位置;
        Vector2 自身位置 = (Vector2)_Mono.transform.position;
        _攻击方向 = (_目标位置 - 自身位置).normalized;
        _Mono.transform.localScale = new Vector3(_攻击方向.x > 0 ? 1 : -1, 1, 1);
    }

    /// <summary>
    /// A 0.25 s wind-up, then a 50 units/s dash aimed through the target and 冲刺额外距离 beyond it, then
    /// a 12 units/s drift during a random 0.2 to 0.4 s recovery.
    /// </summary>
    private IEnumerator Cor_冲刺(float 冲刺额外距离)
    {
        _Ani.Play("攻击_冲刺", 0, 0);
        _Mono组件._C_攻击判断._伤害     = _Mono._Data._Atk * 冲刺._伤害系数;
        _Mono组件._C_攻击判断._击退力度 = 冲刺._击退力度;
        _Rb2D.velocity = Vector2.zero;
        F_更新攻击方向();

        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.25f));

        // 蓄力结束后再锁定目标点
        F_更新攻击方向();
        Physics2D.IgnoreLayerCollision(6, 3, true);  // 冲刺中忽略与层3的碰撞
        Physics2D.IgnoreLayerCollision(6, 10, true); // 冲刺中忽略与层10的碰撞
        _Rb2D.drag = 0f; // 冲刺中无阻力
        // Distance to a point past the target. With the target 10 units away and 冲刺额外距离 5, dis0 is
        // 15 and t is 0.3 s at speed 50.
        float dis0 = Vector2.Distance(_Mono组件.transform.position, _目标位置 + _攻击方向 * 冲刺额外距离);

        const float 冲刺速度 = 50f;
        _Rb2D.velocity = _攻击方向 * 冲刺速度;
        float t = dis0 / 冲刺速度;
        _Rb2D.velocity = _攻击方向 * 冲刺速度;

        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(t));

        // Drag and collisions are restored here on normal completion, and by OnExit when the dash
        // is cut short.
        _Rb2D.drag = _EnterDrag;
        _Rb2D.velocity = _攻击方向 * 12f;
        Physics2D.IgnoreLayerCollision(6, 3, false);  // 结束冲刺，恢复与层3的碰撞
        Physics2D.IgnoreLayerCollision(6, 10, false); // 结束冲刺，恢复与层10的碰撞

        _Ani.Play("攻击_冲刺_结束站立", 0, 0);
        float 随机动画等待 = Random.Range(0.2f, 0.4f);
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(随机动画等待));
    }

    /// <summary>
    /// Follows the same steps as Cor_冲刺 with its own clip and values, except the dash lasts at
    /// least 0.42 s.
    /// </summary>
    private IEnumerator Cor_冲刺斩(float 冲刺额外距离)
    {
        _Ani.Play("攻击_冲刺斩", 0, 0);
        _Mono组件._C_攻击判断._伤害     = _Mono._Data._Atk * 冲刺斩._伤害系数;
        _Mono组件._C_攻击判断._击退力度 = 冲刺斩._击退力度;
        _Rb2D.velocity = Vector2.zero;
        F_更新攻击方向();

        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.25f));

        F_更新攻击方向();
        Physics2D.IgnoreLayerCollision(6, 3, true);  // 冲刺中忽略与层3的碰撞
        Physics2D.IgnoreLayerCollision(6, 10, true); // 冲刺中忽略与层10的碰撞
        _Rb2D.drag = 0f; // 冲刺中无阻力
        float dis0 = Vector2.Distance(_Mono组件.transform.position, _目标位置 + _攻击方向 * 冲刺额外距离);

        const float 冲刺速度 = 50f;
        _Rb2D.velocity = _攻击方向 * 冲刺速度;
        float t = dis0 / 冲刺速度;
        const float 最小冲刺时间 = 0.42f;
        // With the target 8 units away and 3 extra, t is 11 / 50 = 0.22 s. It is raised to 0.42 s,
        // so the dash carries 21 units.
        if (t <= 最小冲刺时间) t = 最小冲刺时间;
        _Rb2D.velocity = _攻击方向 * 冲刺速度;

        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(t));

        _Rb2D.drag = _EnterDrag;
        _Rb2D.velocity = _攻击方向 * 12f;
        Physics2D.IgnoreLayerCollision(6, 3, false);  // 结束冲刺，恢复与层3的碰撞
        Physics2D.IgnoreLayerCollision(6, 10, false); // 结束冲刺，恢复与层10的碰撞

        _Ani.Play("攻击_冲刺斩_结束站立", 0, 0);
        float 随机动画等待 = Random.Range(0.2f, 0.4f);
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(随机动画等待));
    }

    /// <summary>
    /// Two 26 units/s lunges after a 0.25 s wind-up, re-aiming before each one: 1.175 s in all.
    /// </summary>
    private IEnumerator Cor_二连()
    {
        _Ani.Play("攻击_二连", 0, 0);
        _Mono组件._C_攻击判断._伤害     = _Mono._Data._Atk * 二连._伤害系数;
        _Mono组件._C_攻击判断._击退力度 = 二连._击退力度;
        _Rb2D.velocity = Vector2.zero;
        F_更新攻击方向();

        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.25f));

        F_更新攻击方向();
        _Rb2D.velocity = _攻击方向 * 26f;
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.375f));

        F_更新攻击方向();
        _Rb2D.velocity = _攻击方向 * 26f;
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.55f));
    }

    /// <summary>
    /// Spin opener: a 0.5 s wind-up, then one 26 units/s lunge for 0.25 s.
    /// </summary>
    private IEnumerator Cor_旋风斩_起手()
    {
        _Ani.Play("攻击_旋风斩_起手", 0, 0);
        _Mono组件._C_攻击判断._伤害     = _Mono._Data._Atk * 旋风斩._伤害系数;
        _Mono组件._C_攻击判断._击退力度 = 旋风斩._击退力度;
        _Rb2D.velocity = Vector2.zero;
        F_更新攻击方向();

        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.5f));

        F_更新攻击方向();
        _Rb2D.velocity = _攻击方向 * 26f;

        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.25f));
    }

    /// <summary>
    /// Each middle spin re-aims twice at 18 units/s and takes 0.25 + 0.33 + 0.17 = 0.75 s.
    /// </summary>
    private IEnumerator Cor_旋风斩_中间()
    {
        _Ani.Play("攻击_旋风斩_中间", 0, 0);
        _Mono组件._C_攻击判断._伤害     = _Mono._Data._Atk * 旋风斩._伤害系数;
        _Mono组件._C_攻击判断._击退力度 = 旋风斩._击退力度;
        _Rb2D.velocity = Vector2.zero;
        F_更新攻击方向();

        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.25f));

        F_更新攻击方向();
        _Rb2D.velocity = _攻击方向 * 18f;

        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.33f));

        F_更新攻击方向();
        _Rb2D.velocity = _攻击方向 * 18f;

        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.17f));
    }

    private IEnumerator Cor_旋风二连斩接八字斩()
    {
        // The clip starts at normalized time 0.133 and movement begins at once, with no stationary
        // wind-up.
        _Ani.Play("攻击_旋风二连斩接八字斩", 0, 0.133f);
        _Mono组件._C_攻击判断._伤害     = _Mono._Data._Atk * 八字斩._伤害系数;
        _Mono组件._C_攻击判断._击退力度 = 八字斩._击退力度;
        _Rb2D.velocity = Vector2.zero;
        F_更新攻击方向();

        F_更新攻击方向();
        _Rb2D.velocity = _攻击方向 * 18f;

        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.25f));

        F_更新攻击方向();
        _Rb2D.velocity = _攻击方向 * 18f;

        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.66f));

        F_更新攻击方向();
        _Rb2D.velocity = _攻击方向 * 26f;

        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.66f));
    }

    /// <summary>
    /// Takeoff: after a 0.33 s wind-up the air flag is set, which puts the boss on layer 3 and
    /// makes it ignore hits until part _3 clears the flag.
    /// </summary>
    private IEnumerator Cor_空中飞刀接冲刺挥刀斩_1()
    {
        _Ani.Play("攻击_空中飞刀", 0, 0);
        _Mono组件._C_攻击判断._伤害     = _Mono._Data._Atk * 空中飞刀._伤害系数;
        _Mono组件._C_攻击判断._击退力度 = 空中飞刀._击退力度;
        _Rb2D.velocity = Vector2.zero;
        F_更新攻击方向();

        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.33f));

        _Mono_黑手道人._空中 = true;

        F_更新攻击方向();
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.42f));
    }

    /// <summary>
    /// Throws two projectiles 0.58 s apart. Each is instantiated at its target point and its model
    /// placed at the hand transform, so F_发射 flies the model back to the instantiated position.
    /// </summary>
    private IEnumerator Cor_空中飞刀接冲刺挥刀斩_2()
    {
        第一把飞刀位置 = _Data._Pos_追击目标位置;

        // Taken before any re-aim in this part; it places the second target 2 units further along
        // this direction.
        Vector2 自身向玩家的方向 = (_Data._Pos_追击目标位置 - _Mono.transform.position).normalized;
        go_飞刀1 = null;
        go_飞刀2 = null;

        F_更新攻击方向();
        Vector2 飞刀1目标点 = _Data._Pos_追击目标位置;
        第一把飞刀位置 = 飞刀1目标点;

        // A target higher than the boss is lowered to the boss's y; lower targets stay as they
        // are.
        if (飞刀1目标点.y > _Mono.transform.position.y)
        {
            飞刀1目标点.y = _Mono.transform.position.y;
        }

        Vector2 飞刀位置    = _Mono_黑手道人._Tsf_飞刀.position;
        // This vector runs from target to hand, so 飞刀1方向 points back toward the hand and becomes
        // the model's right axis. 飞刀1_距离 sets the flight time, e.g. 10 units at a _飞行速度 of 20
        // takes 0.5 s.
        Vector2 飞刀1_Vec2Dis = 飞刀位置 - 飞刀1目标点;
        float   飞刀1_距离   = 飞刀1_Vec2Dis.magnitude;
        Vector2 飞刀1方向    = 飞刀1_Vec2Dis / 飞刀1_距离;

        {
            var 飞刀 = Object.Instantiate(_Mono_黑手道人._C_飞刀_Prefab, 飞刀1目标点, Quaternion.identity);
            go_飞刀1 = 飞刀.gameObject;
            飞刀.F_Init_生成(飞刀位置, 飞刀1方向, 飞刀1_距离);
            飞刀.F_设置伤害(_Mono._Data._Atk * 空中飞刀._伤害系数, 空中飞刀._击退力度);
            飞刀.F_发射();
        }

        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.58f));

        // Offsets from the unclamped first position. With the player at (4, 6) and direction (0.6,
        // 0.8), the result is (5.2, 7.6) before the y clamp.
        Vector2 飞刀2目标点 = 第一把飞刀位置 + 自身向玩家的方向 * 2;
        if (飞刀2目标点.y > _Mono.transform.position.y)
        {
            飞刀2目标点.y = _Mono.transform.position.y;
        }

        Vector2 飞刀2位置    = _Mono_黑手道人._Tsf_飞刀.position;
        Vector2 飞刀2_Vec2Dis = 飞刀2位置 - 飞刀2目标点;
        float   飞刀2_距离   = 飞刀2_Vec2Dis.magnitude;
        Vector2 飞刀2方向    = 飞刀2_Vec2Dis / 飞刀2_距离;
        {
            var 飞刀 = Object.Instantiate(_Mono_黑手道人._C_飞刀_Prefab, 飞刀2目标点, Quaternion.identity);
            go_飞刀2 = 飞刀.gameObject;
            飞刀.F_Init_生成(飞刀2位置, 飞刀2方向, 飞刀2_距离);
            飞刀.F_设置伤害(_Mono._Data._Atk * 空中飞刀._伤害系数, 空中飞刀._击退力度);
            飞刀.F_发射();
        }

        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.33f));
    }

    private IEnumerator Cor_空中飞刀接冲刺挥刀斩_3()
    {
        // Clearing the air flag returns the boss to layer 6 and makes it hittable before the dash.
        _Mono_黑手道人._空中 = false;

        Physics2D.IgnoreLayerCollision(6, 3, true);  // 冲刺中忽略与层3的碰撞
        Physics2D.IgnoreLayerCollision(6, 10, true); // 冲刺中忽略与层10的碰撞
        _Rb2D.drag = 0f; // 冲刺中无阻力
        // The dash reuses _攻击方向 from the last re-aim in part _2, and its length is the distance to
        // 第一把飞刀位置.
        float dis0 = Vector2.Distance(_Mono组件.transform.position, 第一把飞刀位置);

        const float 冲刺速度 = 50f;
        _Rb2D.velocity = _攻击方向 * 冲刺速度;
        float t = dis0 / 冲刺速度;
        _Rb2D.velocity = _攻击方向 * 冲刺速度;

        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(t));

        _Rb2D.drag = _EnterDrag;
        _Rb2D.velocity = _攻击方向 * 8f;
        Physics2D.IgnoreLayerCollision(6, 3, false);  // 结束冲刺，恢复与层3的碰撞
        Physics2D.IgnoreLayerCollision(6, 10, false); // 结束冲刺，恢复与层10的碰撞

        // The first projectile is removed as the pickup clip starts and the second 0.33 s later;
        // the null checks skip any that are already gone.
        _Ani.Play("攻击_空中飞刀_拿刀", 0, 0);
        if (go_飞刀1 != null)
        {
            Object.Destroy(go_飞刀1);
        }

        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.33f));
        if (go_飞刀2 != null)
        {
            Object.Destroy(go_飞刀2);
        }

        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.17f));
    }

    public EnemyState_黑手道人_攻击()
    {
        // The list is built in the constructor, and this starting value of 10 is replaced on every
        // entry before it is read.
        _攻击序号 = 10;

        _出招序号表 = new List<int> { 1, 2, 3, 4, 5 };
    }
}

/*
 * Runs one 寅虎 attack as a coroutine chosen in OnEnter by fixed priority: a stance hit first, then
 * a hit while frozen, then full stance energy, and only then chance. The counter flags and the
 * energy live on EnemyAI_寅虎, are set elsewhere and are used up here. Every move writes its damage
 * into the body hitbox, re-aims through F_更新攻击方向, lunges by setting velocity and ends by changing
 * to 站立. OnExit puts back drag, visibility, the collider and any spawned effect.
 */
using System.Collections;
using BELTELIO;
using UnityEngine;

/// <summary>
/// Attack state for 寅虎. A hit on the 磐石 stance enters here as a 振刀 counter and stores one 磐石
/// energy (three make the next move a 蓄力下劈); a hit while frozen enters as the 隐身 counter;
/// otherwise one move is picked on entry. Each move coroutine ends by changing back to 站立.
/// </summary>
public class EnemyState_寅虎_攻击 : EnemyState_Boss
{
    //招式数值
    private DataInfo_Enemy招式数值 三连_1;
    private DataInfo_Enemy招式数值 三连_2;
    private DataInfo_Enemy招式数值 三连_3;
    private DataInfo_Enemy招式数值 磐石_振刀;
    private DataInfo_Enemy招式数值 蓄力下劈;
    private DataInfo_Enemy招式数值 隐身_反击;

    /// <summary>
    /// 磐石能量满了下一招蓄力下劈
    /// </summary>
    private int _磐石能量上限 = 3;

    Vector2 _目标位置, _攻击方向;
    private Coroutine _Cor_攻击;
    private float _EnterDrag;
    private EnemyAI_寅虎 _Mono_寅虎;
    /// <summary>
    /// Holds at most one spawned effect, because F_生成特效 destroys the old one before making a new
    /// one.
    /// </summary>
    private GameObject _GO_特效;

    public override EnemyState_Base Init(Enemy_StateData_Base data)
    {
        // The cast requires an EnemyAI_寅虎 owner; the move values are read once here.
        _Mono_寅虎 = (EnemyAI_寅虎)data._Mono;
        三连_1 = MyDataManager.Instance._SOData_Enemy.F_招式数值(7001);
        三连_2 = MyDataManager.Instance._SOData_Enemy.F_招式数值(7002);
        三连_3 = MyDataManager.Instance._SOData_Enemy.F_招式数值(7003);
        磐石_振刀 = MyDataManager.Instance._SOData_Enemy.F_招式数值(7004);
        蓄力下劈 = MyDataManager.Instance._SOData_Enemy.F_招式数值(7005);
        隐身_反击 = MyDataManager.Instance._SOData_Enemy.F_招式数值(7006);
        return base.Init(data);
    }

    public override void OnEnter()
    {
        _Rb2D.velocity = Vector2.zero;
        _EnterDrag = _Rb2D.drag;
        // The stance belongs to the chase only; a move is never taken in stance.
        _Mono_寅虎._可以磐石 = false;

        if (_Cor_攻击 != null)
        {
            _Data._Mono组件.StopCoroutine(_Cor_攻击);
        }

        // A stance hit is served before a freeze hit even when both flags are set, and each flag
        // is cleared as it is used so it fires once.
        if (_Mono_寅虎._触发磐石)
        {
            _Mono_寅虎._触发磐石 = false;
            // Energy rises only on this counter and is checked on a later entry. At 2, a counter
            // makes it 3; the next ordinary entry then resets it to 0 and plays 蓄力下劈.
            _Mono_寅虎._磐石能量++;
            _Cor_攻击 = _Mono组件.StartCoroutine(Cor_磐石_振刀());
        }
        else if (_Mono_寅虎._非受击死亡状态_定身中被攻击)
        {
            _Mono_寅虎._非受击死亡状态_定身中被攻击 = false;
            _Mono_寅虎.F_触发隐身();
            _Cor_攻击 = _Mono组件.StartCoroutine(Cor_隐身_反击());
        }
        else if (_Mono_寅虎._磐石能量 >= _磐石能量上限)
        {
            _Mono_寅虎._磐石能量 = 0;
            _Cor_攻击 = _Mono组件.StartCoroutine(Cor_蓄力下劈());
        }
        else if (Random.value < 0.7f)
        {
            // Otherwise it is 70% 三连 and 30% 蓄力下劈; this random 蓄力下劈 leaves the energy unchanged.
            _Cor_攻击 = _Mono组件.StartCoroutine(Cor_三连());
        }
        else
        {
            _Cor_攻击 = _Mono组件.StartCoroutine(Cor_蓄力下劈());
        }
    }

    public override void OnExit()
    {
        if (_Cor_攻击 != null)
        {
            _Data._Mono组件.StopCoroutine(_Cor_攻击);
            _Cor_攻击 = null;
        }
        // Undoes what an interrupted 隐身_反击 or 蓄力下劈 leaves behind: the effect, the zero alpha and
        // the disabled collider.
        F_清除特效();
        _Rb2D.drag = _EnterDrag;
        _Mono组件._SR_Model.SetAlpha(1);
        _Mono组件._SR_影子.SetAlpha(1);
        _Mono组件._Co2D_自身碰撞器.enabled = true;
        // Collision between layers 6 and 3 is switched back on at every exit.
        Physics2D.IgnoreLayerCollision(6, 3, false);
    }

    public override void OnUpdate()
    {

    }

    void F_更新攻击方向()
    {
        _目标位置 = _Data._Pos_追击目标位置;
        Vector2 _this位置 = _Mono.transform.position;
        _攻击方向 = (_目标位置 - _this位置).normalized;
        _Mono.transform.localScale = new Vector3(_攻击方向.x > 0 ? 1f : -1f, 1f, 1f);
    }

    void F_设置伤害(DataInfo_Enemy招式数值 招式)
    {
        // Writes to the body's single C_攻击判断, so each swing's values replace the last ones.
        _Mono组件._C_攻击判断._伤害 = _Mono._Data._Atk * 招式._伤害系数;
        _Mono组件._C_攻击判断._击退力度 = 招式._击退力度;
    }

    void F_生成特效(GameObject prefab)
    {
        F_清除特效();
        // A null prefab only clears the current effect.
        if (prefab == null) return;
        // Spawned without a parent at the boss's position, copying the boss's facing from its
        // scale.
        _GO_特效 = Object.Instantiate(prefab, _Mono.transform.position, Quaternion.identity);
        _GO_特效.transform.localScale = _Mono.transform.localScale;
    }

    void F_清除特效()
    {
        if (_GO_特效 != null)
        {
            Object.Destroy(_GO_特效);
            _GO_特效 = null;
        }
    }

    IEnumerator Cor_三连()
    {
        // Three swings; each re-aims and lunges, as the 化形 寅虎's light combo does.
        _Ani.Play("攻击_1", 0, 0f);
        F_设置伤害(三连_1);
        F_更新攻击方向();
        // Each swing waits out its wind-up, then lunges along the fresh direction at 14, 14 and
        // then 18. The combo's waits total 2.73 s.
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.44f));
        _Rb2D.velocity = _攻击方向 * 14f;
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.5f));

        _Ani.Play("攻击_2", 0, 0f);
        F_设置伤害(三连_2);
        F_更新攻击方向();
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.15f));
        _Rb2D.velocity = _攻击方向 * 14f;
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.5f));

        _Ani.Play("攻击_3", 0, 0f);
        F_设置伤害(三连_3);
        F_更新攻击方向();
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.44f));
        _Rb2D.velocity = _攻击方向 * 18f;
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.7f));

        _Mono.ChangeState(EnemyStateName_Type.站立);
    }

    IEnumerator Cor_磐石_振刀()
    {
        // The stance took the hit: 振刀 at once toward the attacker, then a short step in.
        AudioManager.Instance.F_Play_SFX_弹反();
        F_生成特效(_Mono_寅虎._GO_磐石特效_Prefab);
        _Ani.Play("振刀", 0, 0f);
        F_设置伤害(磐石_振刀);
        F_更新攻击方向();
        // Only 0.1 s of wind-up before the lunge at 20.
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.1f));
        _Rb2D.velocity = _攻击方向 * 20f;
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.6f));

        _Mono.ChangeState(EnemyStateName_Type.站立);
    }

    IEnumerator Cor_蓄力下劈()
    {
        _Ani.Play("蓄力", 0, 0f);
        F_生成特效(_Mono_寅虎._GO_蓄力特效_Prefab);
        // Stands still through the 1.2 s charge. The aim is taken only after it, so the target's
        // later position counts.
        _Rb2D.velocity = Vector2.zero;
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(1.2f));

        _Ani.Play("蓄力下劈", 0, 0f);
        F_生成特效(_Mono_寅虎._GO_蓄力下劈特效_Prefab);
        F_设置伤害(蓄力下劈);
        F_更新攻击方向();
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.25f));
        _Rb2D.velocity = _攻击方向 * 16f;
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.5f));
        F_清除特效();

        _Mono.ChangeState(EnemyStateName_Type.站立);
    }

    IEnumerator Cor_隐身_反击()
    {
        // Breaks free of the freeze into stealth, comes out behind the target and strikes.
        _Mono组件._SR_Model.SetAlpha(0);
        _Mono组件._SR_影子.SetAlpha(0);
        // Invisible and without a body collider for 0.6 s.
        _Mono组件._Co2D_自身碰撞器.enabled = false;
        _Ani.Play("站立", 0, 0f);
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.6f));

        _目标位置 = _Data._Pos_追击目标位置;
        // Appears 2.5 units past the target, on the side away from the boss: a boss at x 0 and a
        // target at x 4 give x 6. Only x is offset.
        float 背后 = _目标位置.x > _Mono.transform.position.x ? 2.5f : -2.5f;
        _Mono.transform.position = _目标位置 + new Vector2(背后, 0f);
        _Mono组件._SR_Model.SetAlpha(1);
        _Mono组件._SR_影子.SetAlpha(1);
        _Mono组件._Co2D_自身碰撞器.enabled = true;
        AudioManager.Instance.F_Play_SFX_破隐一击();

        _Ani.Play("攻击_3", 0, 0f);
        F_设置伤害(隐身_反击);
        // Re-aiming after the teleport turns the boss back to face the target.
        F_更新攻击方向();
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.3f));
        _Rb2D.velocity = _攻击方向 * 18f;
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.6f));

        _Mono.ChangeState(EnemyStateName_Type.站立);
    }
}

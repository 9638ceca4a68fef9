/*
 * Runs one 赤尻马猴 attack as a coroutine chosen in OnEnter. A pending spawn charge takes precedence
 * and skips the rest. Otherwise the half-health turn is checked once, 幻影攻击 may win a 30% roll when
 * allowed, and distance splits the remaining moves into close and far sets. The moves share _目标位置
 * and _攻击方向 through F_更新攻击方向, write damage into the body hitbox through F_设置伤害 and end by changing
 * to 站立. OnExit resets the invulnerability, blade light, fades, drag and layer collision that any
 * move may have left behind.
 */
using System.Collections;
using BELTELIO;
using DG.Tweening;
using UnityEngine;

/// <summary>
/// Attack state for 赤尻马猴: one move chosen on entry. A charged spawn (_生成时候蓄力攻击) opens
/// with a fade-in 蓄力斩; below half health the boss turns to phase 2 once (blade colour), and from
/// then on, or as the 生翼 variant, it may vanish into the 幻影 volley. Each move ends in 站立.
/// </summary>
public class EnemyState_赤尻马猴_攻击 : EnemyState_Boss
{
    //招式数值
    private DataInfo_Enemy招式数值 二连斩;
    private DataInfo_Enemy招式数值 突进斩;
    private DataInfo_Enemy招式数值 地上剑气;
    private DataInfo_Enemy招式数值 幻影攻击;
    private DataInfo_Enemy招式数值 蓄力斩;

    Vector2 _目标位置, _攻击方向;
    private Coroutine _Cor_攻击;
    private float _EnterDrag;
    private EnemyAI_赤尻马猴 _Mono_赤尻马猴;
    /// <summary>
    /// Kept on the state and never cleared here, so once set, every later entry may use 幻影攻击.
    /// </summary>
    private bool _是二阶段;

    public override EnemyState_Base Init(Enemy_StateData_Base data)
    {
        // Init must run before OnEnter; the cast requires an EnemyAI_赤尻马猴 owner.
        _Mono_赤尻马猴 = (EnemyAI_赤尻马猴)data._Mono;
        二连斩 = MyDataManager.Instance._SOData_Enemy.F_招式数值(11001);
        突进斩 = MyDataManager.Instance._SOData_Enemy.F_招式数值(11002);
        地上剑气 = MyDataManager.Instance._SOData_Enemy.F_招式数值(11003);
        幻影攻击 = MyDataManager.Instance._SOData_Enemy.F_招式数值(11004);
        蓄力斩 = MyDataManager.Instance._SOData_Enemy.F_招式数值(11005);
        return base.Init(data);
    }

    public override void OnEnter()
    {
        _Rb2D.velocity = Vector2.zero;
        _EnterDrag = _Rb2D.drag;
        if (_Cor_攻击 != null)
        {
            _Data._Mono组件.StopCoroutine(_Cor_攻击);
        }

        // Returns early, so the phase check waits until the next entry.
        if (_Mono_赤尻马猴._生成时候蓄力攻击)
        {
            _Mono_赤尻马猴._生成时候蓄力攻击 = false;
            _Cor_攻击 = _Mono组件.StartCoroutine(Cor_蓄力斩());
            return;
        }

        // Phase 2 at half health, once: the blade takes the phase-two colour.
        if (_Mono_赤尻马猴._可以转阶段_2 && _Data._Curr生命 < _Data._MaxHP * 0.5f)
        {
            // Clearing the AI's flag makes the turn run once; with MaxHP 800 it triggers below
            // 400.
            _Mono_赤尻马猴._可以转阶段_2 = false;
            _Mono_赤尻马猴._SR_刀光.color = _Mono_赤尻马猴._二阶段刀光颜色;
            _是二阶段 = true;
        }
        bool _可以幻影 = _Mono_赤尻马猴._是生翼状态 || _是二阶段;

        float 距离 = Vector2.Distance(_Mono.transform.position, _Data._Pos_追击目标位置);
        float 随机值 = Random.value;
        // This roll decides 幻影 alone and has no effect when 幻影 is not allowed. The other choices
        // use fresh rolls: under 7 units it is 60% 二连斩 and 40% 地上剑气, and farther out it is even
        // odds between 突进斩 and 地上剑气.
        if (_可以幻影 && 随机值 < 0.3f)
        {
            _Cor_攻击 = _Mono组件.StartCoroutine(Cor_幻影攻击());
        }
        else if (距离 < 7f)
        {
            _Cor_攻击 = _Mono组件.StartCoroutine(Random.value < 0.6f ? Cor_二连斩() : Cor_地上剑气());
        }
        else
        {
            _Cor_攻击 = _Mono组件.StartCoroutine(Random.value < 0.5f ? Cor_突进斩() : Cor_地上剑气());
        }
    }

    public override void OnExit()
    {
        if (_Cor_攻击 != null)
        {
            _Data._Mono组件.StopCoroutine(_Cor_攻击);
            _Cor_攻击 = null;
        }
        _Mono_赤尻马猴._无敌 = false;
        _Mono_赤尻马猴._SR_刀光.gameObject.SetActive(false);
        // Kills running fades on the model so a tween from an interrupted move cannot change the
        // alpha after it is set to 1.
        _Mono组件._SR_Model.DOKill();
        _Mono组件._SR_Model.SetAlpha(1);
        _Mono组件._SR_影子.SetAlpha(1);
        _Rb2D.drag = _EnterDrag;
        // Restores the collision and drag that an interrupted 突进斩 leaves changed.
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
        _Mono组件._C_攻击判断._伤害 = _Mono._Data._Atk * 招式._伤害系数;
        _Mono组件._C_攻击判断._击退力度 = 招式._击退力度;
    }

    IEnumerator Cor_二连斩()
    {
        _Ani.Play("二连斩", 0, 0f);
        F_设置伤害(二连斩);
        // The blade light stays shown across both slashes.
        _Mono_赤尻马猴._SR_刀光.gameObject.SetActive(true);
        for (int i = 0; i < 2; i++)
        {
            F_更新攻击方向();
            yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.3f));
            AudioManager.Instance.F_Play_SFX_挥砍();
            // Each slash re-aims, waits 0.3 s, then lunges at 30.
            _Rb2D.velocity = _攻击方向 * 30f;
            yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.35f));
        }
        _Mono_赤尻马猴._SR_刀光.gameObject.SetActive(false);
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.3f));

        _Mono.ChangeState(EnemyStateName_Type.站立);
    }

    IEnumerator Cor_突进斩()
    {
        _Ani.Play("突进斩", 0, 0f);
        F_设置伤害(突进斩);
        _Rb2D.velocity = Vector2.zero;
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.45f));

        // Passes through the player during the dash, as 虎先锋's 突刺拔刀斩 does.
        Physics2D.IgnoreLayerCollision(6, 3, true);
        // Drag 0 keeps the 60 speed from being slowed during the 0.3 s dash; drag returns to its
        // entry value right after.
        _Rb2D.drag = 0;
        F_更新攻击方向();
        AudioManager.Instance.F_Play_SFX_拔刀();
        _Rb2D.velocity = _攻击方向 * 60f;
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.3f));
        Physics2D.IgnoreLayerCollision(6, 3, false);
        _Rb2D.drag = _EnterDrag;
        _Rb2D.velocity = Vector2.zero;
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.4f));

        _Mono.ChangeState(EnemyStateName_Type.站立);
    }

    IEnumerator Cor_地上剑气()
    {
        // Each mark under _Tsf_地上剑气 leaves a sword wave held in place; after the swing they all
        // fly at the target together.
        _Ani.Play("地上剑气", 0, 0f);
        F_更新攻击方向();
        _Rb2D.velocity = Vector2.zero;
        var _List_剑气 = new System.Collections.Generic.List<C_弹道_赤尻马猴_黑边血色剑气>();
        foreach (Transform tsf in _Mono_赤尻马猴._Tsf_地上剑气)
        {
            var 剑气 = Object.Instantiate(_Mono_赤尻马猴._C_弹道_赤尻马猴_黑边血色剑气, tsf.position, Quaternion.identity);
            // _目标位置 was set once before the loop, so every wave aims from its own mark at where
            // the target stood when the move began.
            剑气.F_原地保留((_目标位置 - (Vector2)tsf.position).normalized, _Data._Atk * 地上剑气._伤害系数);
            _List_剑气.Add(剑气);
            AudioManager.Instance.F_Play_SFX_挥砍();
            yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.2f));
        }
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.4f));
        foreach (var 剑气 in _List_剑气)
        {
            // Skips waves already destroyed.
            if (剑气 != null) 剑气.F_激发();
        }
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.5f));

        _Mono.ChangeState(EnemyStateName_Type.站立);
    }

    IEnumerator Cor_幻影攻击()
    {
        // Fades out untouchable, looses three phantom arrows from _Tsf_幻影攻击, then fades back in.
        _Mono_赤尻马猴._无敌 = true;
        _Ani.Play("幻影攻击", 0, 0f);
        // The model fades over 0.3 s while the shadow vanishes at once; _无敌 covers the whole time
        // away.
        _Mono组件._SR_Model.DOFade(0f, 0.3f);
        _Mono组件._SR_影子.SetAlpha(0);
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.4f));
        for (int i = 0; i < 3; i++)
        {
            Vector2 起点 = _Mono_赤尻马猴._Tsf_幻影攻击.position;
            // Each arrow aims at the target's position at that moment, 0.35 s apart.
            Vector2 方向 = ((Vector2)_Data._Pos_追击目标位置 - 起点).normalized;
            AudioManager.Instance.F_Play_SFX_弓狼射箭();
            Object.Instantiate(_Mono_赤尻马猴._弹道_弓箭_幻影攻击, 起点, Quaternion.identity).F_Init(方向, _Data._Atk * 幻影攻击._伤害系数);
            yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.35f));
        }
        _Mono组件._SR_Model.DOFade(1f, 0.3f);
        _Mono组件._SR_影子.SetAlpha(1);
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.3f));
        _Mono_赤尻马猴._无敌 = false;

        _Mono.ChangeState(EnemyStateName_Type.站立);
    }

    IEnumerator Cor_蓄力斩()
    {
        // The charged spawn: fades in untouchable while charging, then one long dash slash.
        _Mono_赤尻马猴._无敌 = true;
        _Ani.Play("蓄力斩", 0, 0f);
        // The 0.9 s invulnerable wait outlasts the 0.8 s fade-in.
        _Mono组件._SR_Model.DOFade(1f, 0.8f);
        F_更新攻击方向();
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.9f));
        _Mono组件._SR_影子.SetAlpha(1);
        _Mono_赤尻马猴._无敌 = false;

        F_设置伤害(蓄力斩);
        _Mono_赤尻马猴._SR_刀光.gameObject.SetActive(true);
        // Aims again after the charge, so the dash at 45 goes toward where the target now stands.
        F_更新攻击方向();
        AudioManager.Instance.F_Play_SFX_拔刀();
        _Rb2D.velocity = _攻击方向 * 45f;
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.35f));
        _Mono_赤尻马猴._SR_刀光.gameObject.SetActive(false);
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.4f));

        _Mono.ChangeState(EnemyStateName_Type.站立);
    }
}

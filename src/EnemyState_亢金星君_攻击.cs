/*
 * Runs one attack of the 亢金星君 boss as a coroutine started on entering the state, then changes back
 * to 站立. F_攻击 first checks the one-time phase turn. Otherwise it takes a move index from the fixed
 * setting or from distance and chance, and waits on that move's coroutine. The moves share _目标位置
 * and _攻击方向, which F_更新攻击方向 refreshes, and each scales its damage from the move values loaded in
 * Init by the boss's Atk. _已转阶段 persists across entries and also switches which needle positions
 * later 电疗针 moves use.
 */
using System.Collections;
using System.Collections.Generic;
using BELTELIO;
using DG.Tweening;
using UnityEngine;

/// <summary>
/// Attack state for 亢金星君, on the pattern of EnemyState_亢金龙_攻击: one move chosen on entry (or
/// _固定出招序号 while _开启固定出招). Below half health it turns once: untouchable, the global light
/// dims, 电之宝库 shows, needles fly from the turn positions and rings go off at the four corners.
/// Each move ends in 站立.
/// </summary>
public class EnemyState_亢金星君_攻击 : EnemyState_Boss
{
    #region 参数
    private DataInfo_Enemy招式数值 电疗针;
    private DataInfo_Enemy招式数值 雷球;
    private DataInfo_Enemy招式数值 小落雷;
    private DataInfo_Enemy招式数值 大落雷;
    private DataInfo_Enemy招式数值 电圈;
    private DataInfo_Enemy招式数值 雷枪;
    #endregion

    /// <summary>
    /// Overwritten by F_更新攻击方向 and inside some move loops; each move reads whatever was written
    /// last.
    /// </summary>
    private Vector2 _目标位置;
    private Vector2 _攻击方向;
    private Coroutine _Cor_攻击;
    /// <summary>
    /// Drag as it was on entry, put back in OnExit.
    /// </summary>
    private float _EnterDrag;
    private EnemyAI_亢金星君 _Mono_亢金星君;
    /// <summary>
    /// Set when health first falls below half and never cleared here, so the turn plays once per
    /// state instance.
    /// </summary>
    private bool _已转阶段;

    public override EnemyState_Base Init(Enemy_StateData_Base data)
    {
        // Init must run before OnEnter; the cast throws unless the owner is an EnemyAI_亢金星君, and
        // the six move values are read once here.
        _Mono_亢金星君 = (EnemyAI_亢金星君)data._Mono;
        电疗针 = MyDataManager.Instance._SOData_Enemy.F_招式数值(17001);
        雷球 = MyDataManager.Instance._SOData_Enemy.F_招式数值(17002);
        小落雷 = MyDataManager.Instance._SOData_Enemy.F_招式数值(17003);
        大落雷 = MyDataManager.Instance._SOData_Enemy.F_招式数值(17004);
        电圈 = MyDataManager.Instance._SOData_Enemy.F_招式数值(17005);
        雷枪 = MyDataManager.Instance._SOData_Enemy.F_招式数值(17006);
        return base.Init(data);
    }

    public override void OnEnter()
    {
        _Rb2D.velocity = Vector2.zero;
        _EnterDrag = _Rb2D.drag;
        // Stops a run left over from an earlier entry so it does not drive the boss alongside the
        // new one.
        if (_Cor_攻击 != null)
        {
            _Data._Mono组件.StopCoroutine(_Cor_攻击);
        }
        _Cor_攻击 = _Mono组件.StartCoroutine(F_攻击());
    }

    public override void OnExit()
    {
        if (_Cor_攻击 != null)
        {
            _Data._Mono组件.StopCoroutine(_Cor_攻击);
            _Cor_攻击 = null;
        }
        // Clears invulnerability in case the state is left partway through Cor_转阶段, which sets it.
        _Mono_亢金星君._无敌 = false;
        _Rb2D.drag = _EnterDrag;
    }

    public override void OnUpdate()
    {
    }

    private IEnumerator F_攻击()
    {
        // Checked on every entry before a move is picked. With MaxHP 1000, 499 health triggers the
        // turn and 500 does not. The turn takes the place of a move for that entry.
        if (_已转阶段 == false && _Data._Curr生命 < _Data._MaxHP * 0.5f)
        {
            _已转阶段 = true;
            yield return _Data._Mono组件.StartCoroutine(Cor_转阶段());
            _Mono.ChangeState(EnemyStateName_Type.站立);
            yield break;
        }

        int 序号;
        if (_Mono_亢金星君._开启固定出招)
        {
            序号 = _Mono_亢金星君._固定出招序号;
        }
        else
        {
            float 距离 = Vector2.Distance(_Mono.transform.position, _Data._Pos_追击目标位置);
            // Within 5 units it is 后跳雷球 or 召雷 at even odds. Farther away, Random.Range(1, 6) gives
            // an integer from 1 to 5. Index 5, and any fixed index outside 1–4, falls to the
            // default 雷枪.
            序号 = 距离 < 5f ? (Random.value < 0.5f ? 2 : 3) : Random.Range(1, 6);
        }
        switch (序号)
        {
            // After the turn the needles come from the second position list.
            case 1: yield return _Data._Mono组件.StartCoroutine(Cor_电疗针(_已转阶段 ? _Mono_亢金星君._List_电疗针2生成位置 : _Mono_亢金星君._List_电疗针生成位置)); break;
            case 2: yield return _Data._Mono组件.StartCoroutine(Cor_后跳雷球()); break;
            case 3: yield return _Data._Mono组件.StartCoroutine(Cor_召雷()); break;
            case 4: yield return _Data._Mono组件.StartCoroutine(Cor_三连大落雷()); break;
            default: yield return _Data._Mono组件.StartCoroutine(Cor_雷枪()); break;
        }
        _Mono.ChangeState(EnemyStateName_Type.站立);
    }

    void F_更新攻击方向()
    {
        _目标位置 = _Data._Pos_追击目标位置;
        Vector2 _this位置 = _Mono.transform.position;
        _攻击方向 = (_目标位置 - _this位置).normalized;
        // Faces right when the target lies to the right. An x of exactly 0, as when the target
        // stands on the boss, faces left.
        _Mono.transform.localScale = new Vector3(_攻击方向.x > 0 ? 1f : -1f, 1f, 1f);
    }

    private void F_生成落雷(C_攻击判断 prefab, DataInfo_Enemy招式数值 招式, Vector2 pos)
    {
        var 落雷_P = Object.Instantiate(prefab, pos, Quaternion.identity);
        // Damage is the move's coefficient times the boss's Atk, e.g. 1.5 × 20 = 30.
        落雷_P._伤害 = 招式._伤害系数 * _Data._Atk;
        落雷_P._击退力度 = 招式._击退力度;
    }

    private void F_生成电圈(Vector2 pos)
    {
        var 电圈_P = Object.Instantiate(_Mono_亢金星君._C_电圈_Prefab, pos, Quaternion.identity);
        电圈_P._伤害 = 电圈._伤害系数 * _Data._Atk;
        电圈_P._击退力度 = 电圈._击退力度;
        电圈_P._是地面伤害 = true;
    }

    private IEnumerator Cor_电疗针(List<Transform> 生成位置)
    {
        // Needles appear at the positions, turn toward the target, then fly.
        _Ani.Play("电疗针", 0, 0f);
        F_更新攻击方向();
        var _List_针 = new List<C_弹道_电疗针>();
        foreach (Transform tsf in 生成位置)
        {
            var 针 = Object.Instantiate(_Mono_亢金星君._C_弹道_电疗针_Prefab, tsf.position, Quaternion.identity);
            针.F_Init_初始状态();
            针.F_Init_第一次瞄准((_目标位置 - (Vector2)tsf.position).normalized);
            _List_针.Add(针);
        }
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.6f));
        // The target is read again after the wait, so the needles fire at where it stands now, not
        // where they first aimed.
        _目标位置 = _Data._Pos_追击目标位置;
        foreach (var 针 in _List_针)
        {
            // Skips needles destroyed during the wait.
            if (针 == null) continue;
            针.F_Init_发射((_目标位置 - (Vector2)针.transform.position).normalized, 电疗针._伤害系数 * _Data._Atk);
            // Needles leave one at a time, 0.1 s apart. With four positions the waits total 0.6 +
            // 4 × 0.1 + 0.4 = 1.4 s.
            yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.1f));
        }
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.4f));
    }

    private IEnumerator Cor_后跳雷球()
    {
        // A hop away from the target, then a thunder ball from Tsf_后跳雷球 and one from Tsf_雷球.
        _Ani.Play("后跳", 0, 0f);
        F_更新攻击方向();
        // Velocity points away from the target and is zeroed after 0.3 s.
        _Rb2D.velocity = -_攻击方向 * 18f;
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.3f));
        _Rb2D.velocity = Vector2.zero;

        _Ani.Play("雷球", 0, 0f);
        foreach (var 起点Tsf in new[] { _Mono_亢金星君.Tsf_后跳雷球, _Mono_亢金星君.Tsf_雷球 })
        {
            // Re-aims before each ball, so the second ball follows a target that has moved.
            F_更新攻击方向();
            Vector2 起点 = 起点Tsf.position;
            AudioManager.Instance.F_Play_SFX_发射();
            Object.Instantiate(_Mono_亢金星君._C_弹道_雷球_Prefab, 起点, Quaternion.identity).F_Init((_目标位置 - 起点).normalized, 雷球._伤害系数 * _Data._Atk);
            yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.4f));
        }
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.3f));
    }

    private IEnumerator Cor_召雷()
    {
        // Raises the hand at Tsf_召雷; five small strikes follow the target.
        _Ani.Play("召雷", 0, 0f);
        F_更新攻击方向();
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.4f));
        for (int i = 0; i < 5; i++)
        {
            // Each of the five strikes lands on the target's current position, 0.3 s apart.
            _目标位置 = _Data._Pos_追击目标位置;
            F_生成落雷(_Mono_亢金星君._C_小落雷_Prefab, 小落雷, _目标位置);
            AudioManager.Instance.F_Play_SFX_落雷();
            yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.3f));
        }
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.3f));
    }

    private IEnumerator Cor_三连大落雷()
    {
        _Ani.Play("召雷", 0, 0f);
        // Every mark in a group strikes at once with one sound, and 0.4 s passes before the next
        // group.
        foreach (var 列表 in new[] { _Mono_亢金星君._Tsf_三连1_大落雷, _Mono_亢金星君._Tsf_三连2_大落雷, _Mono_亢金星君._Tsf_三连3_大落雷 })
        {
            foreach (Transform tsf in 列表)
            {
                F_生成落雷(_Mono_亢金星君._C_大落雷_Prefab, 大落雷, tsf.position);
            }
            AudioManager.Instance.F_Play_SFX_大落雷();
            yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.4f));
        }
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.4f));
    }

    private IEnumerator Cor_雷枪()
    {
        // The spear shows at Tsf_雷枪 aimed at the target, flies there and leaves rings behind.
        _Ani.Play("雷枪", 0, 0f);
        F_更新攻击方向();
        Vector2 起点 = _Mono_亢金星君.Tsf_雷枪.position;
        // The spear is placed at the target and given its start point, its direction and the
        // start-to-target distance; the 电圈 values go to the rings it leaves.
        var 枪 = Object.Instantiate(_Mono_亢金星君._C_亢金_雷枪, _目标位置, Quaternion.identity);
        枪.F_Init_生成(起点, (_目标位置 - 起点).normalized, Vector2.Distance(起点, _目标位置));
        枪.F_设置伤害(雷枪._伤害系数 * _Data._Atk, 雷枪._击退力度, 电圈._伤害系数 * _Data._Atk, 电圈._击退力度);
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.4f));
        // Released 0.4 s after it appears, along the aim taken at the start of the move.
        枪.F_发射();
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.8f));
    }

    private IEnumerator Cor_转阶段()
    {
        // Untouchable at _Tsf_攻击位置_方 while the light dims and 电之宝库 shows; the death tween
        // later brings the light back from 0.1.
        _Mono_亢金星君._无敌 = true;
        _Ani.Play("转阶段", 0, 0f);
        // The boss moves to _Tsf_攻击位置_方 before anything else shows.
        _Mono.transform.position = _Mono_亢金星君._Tsf_攻击位置_方.position;
        if (_Mono_亢金星君._2D全局光 != null)
        {
            // Runs only when a global light is set; tweens its intensity to 0.1 over 0.5 s.
            DOTween.To(() => _Mono_亢金星君._2D全局光.intensity, x => _Mono_亢金星君._2D全局光.intensity = x, 0.1f, 0.5f);
        }
        _Mono_亢金星君.Tsf_电之宝库.gameObject.SetActive(true);
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.6f));

        // Waits for the whole needle move, using the turn's own positions, before the corner rings
        // go off.
        yield return _Data._Mono组件.StartCoroutine(Cor_电疗针(_Mono_亢金星君._List_电疗针转阶段生成位置));
        foreach (Transform tsf in _Mono_亢金星君._Tsf_四角)
        {
            F_生成电圈(tsf.position);
        }
        AudioManager.Instance.F_Play_SFX_爆炸电流();
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.6f));
        _Mono_亢金星君._无敌 = false;
    }
}

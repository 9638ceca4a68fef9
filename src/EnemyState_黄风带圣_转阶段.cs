/*
 * Phase-change state for the same boss. The boss fades out and, for a random whole 8 to 11
 * seconds, re-aims at the player every 0.3s while leaving footprints. After a 3-second grace
 * period, coming within about 2.83 units of the player cancels the trail, fades the boss back in
 * and lunges, then the boss stands. If the trail runs out first, the boss fades in and returns to
 * chasing. The boss's _转阶段 flag stays true for the whole state.
 */
using DG.Tweening;
using BELTELIO;
using System.Collections;
using UnityEngine;

public class EnemyState_黄风带圣_转阶段 : EnemyState_Boss
{
    EnemyAI_黄风带圣 _Mono_黄风带圣;
    public override EnemyState_Base Init(Enemy_StateData_Base data)
    {
        _Mono_黄风带圣 = (EnemyAI_黄风带圣)data._Mono;
        大圣扎猴 = BELTELIO_MonoSingleton<MyDataManager>.Instance._SOData_Enemy.F_招式数值(6012);
        return base.Init(data);
    }

    DataInfo_Enemy招式数值 大圣扎猴;

    protected Vector2 _MoveDirSpeed;

    protected float _MoveSpeed = 8;

    Transform _Tsf_Player;


    Vector2 _目标位置;
    Vector2 _攻击方向;

    Coroutine _Cor;

    bool _已经触发攻击;

    int _脚印Count;
    public override void OnEnter()
    {
        _Ani.Play("移动");
        _Mono_黄风带圣._转阶段 = true;

        _Mono组件._SR_Model.DOFade(0, 0.88f);
        _Mono组件._SR_影子.DOFade(0, 0.88f);

        _Tsf_Player = BELTELIO_MonoSingleton<GameManager>.Instance._PC.transform;
        _已经触发攻击 = false;
        if (_Cor != null) _Data._Mono组件.StopCoroutine(_Cor);
        _Cor = _Data._Mono组件.StartCoroutine(Cor_跟踪());
        _Timer = 3;
    }

    public override void OnUpdate()
    {
        if (_已经触发攻击) return;

        // Velocity eases toward the target vector the trail coroutine sets, so turns are smoothed.
        // This keeps running during the grace period.
        _Rb2D.velocity = Vector2.Lerp(_Rb2D.velocity, _MoveDirSpeed, Time.deltaTime * 10.9f);

        if (_Timer > 0) { _Timer -= Time.deltaTime; return; }

        // Squared distance check: 8 corresponds to about 2.83 units.
        if ((_Mono_黄风带圣.transform.position - _Tsf_Player.position).sqrMagnitude < 8)
        {
            // Set first, so steering stops and the strike cannot trigger twice.
            _已经触发攻击 = true;
            if (_Cor != null) _Data._Mono组件.StopCoroutine(_Cor);
            _Cor = _Data._Mono组件.StartCoroutine(Cor_大圣扎猴());
        }
    }

    public override void OnExit()
    {
        if (_Cor != null) { _Data._Mono组件.StopCoroutine(_Cor); _Cor = null; }
        _Mono_黄风带圣._转阶段 = false;
    }

    void F_生成脚印()
    {
        // The footprint's x scale follows facing, and its y alternates 1, -1, 1 by the low bit of
        // a counter that is never reset.
        GameObject.Instantiate(_Mono_黄风带圣._GO_脚印Prefab, _Mono_黄风带圣.transform.position, Quaternion.identity).transform.localScale =
            new Vector3(_Mono_黄风带圣.transform.localScale.x > 0 ? 1 : -1, (_脚印Count++ & 1) == 1 ? 1 : -1, 1);

    }

    void F_更新攻击方向()
    {
        _目标位置 = _Tsf_Player.position;
        Vector2 当前位置 = _Mono.transform.position;
        _攻击方向 = (_目标位置 - 当前位置).normalized;
        _Mono.transform.localScale = new Vector3(_攻击方向.x > 0 ? 1 : -1, 1, 1);
    }

    IEnumerator Cor_跟踪()
    {
        float 时长 = UnityEngine.Random.Range(8, 12);
        float delay = 0.3f;
        // Example: 10 seconds / 0.3 = 33.3, truncated to 33, plus one gives 34 steps.
        int count = (int)(时长 / delay) + 1;
        WaitForSeconds wfs = new(delay);
        for (int i = 0; i < count; i++)
        {
            F_更新攻击方向();
            F_生成脚印();
            _MoveDirSpeed = _攻击方向 * _MoveSpeed;
            yield return wfs;
        }

        // Fades back in only when the trail ends without the player getting close.
        _Mono组件._SR_Model.DOFade(1, 0.88f);
        _Mono组件._SR_影子.DOFade(1, 0.88f);
        _Mono.ChangeState(EnemyStateName_Type.追击);
    }


    IEnumerator Cor_大圣扎猴()
    {
        _Ani.Play("大圣扎猴", 0, 0);

        _Mono组件._SR_Model.DOFade(1, 0.33f);
        _Mono组件._SR_影子.DOFade(1, 0.33f);

        _Mono组件._C_攻击判断._伤害 = _Mono._Data._Atk * 大圣扎猴._伤害系数;
        _Mono组件._C_攻击判断._击退力度 = 大圣扎猴._击退力度;

        F_更新攻击方向();
        //0.15
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.15f));

        // No creep here: a single lunge at 0.15s, then standing at 0.65s.
        _Rb2D.velocity = _攻击方向 * 35f;
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.5f));

        _Mono.ChangeState(EnemyStateName_Type.站立);
    }
}

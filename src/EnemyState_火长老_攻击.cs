/*
 * Fire-elder attack state. OnEnter stops the body and starts a coroutine on the AI. The coroutine
 * plays 攻击_1, waits 0.75 s, fires three balls from the orb at the chase target 0.33 s apart, waits
 * 0.2 s twice and returns to stand, about 2.14 s in all. OnExit stops the coroutine, so leaving
 * the state early cancels any shots not yet fired.
 */
using BELTELIO;
using System.Collections;
using UnityEngine;

public class EnemyState_火长老_攻击 : EnemyState_狼弓手
{
    private EnemyAI_火长老 _Mono_火长老;
    private Coroutine _Cor_攻击控制;

    protected Vector2 _目标位置;
    protected Vector2 _攻击方向;

    public override EnemyState_Base Init(Enemy_StateData_Base data)
    {
        base.Init(data);
        // If the AI is not an EnemyAI_火长老, the as cast gives null, and the coroutine's reads of
        // the orb and prefab would throw.
        _Mono_火长老 = _Mono as EnemyAI_火长老;
        return this;
    }

    public override void OnEnter()
    {
        _Rb2D.velocity = Vector2.zero;
        _Cor_攻击控制 = _Mono.StartCoroutine(Cor_攻击控制());
    }

    public override void OnExit()
    {
        if (_Cor_攻击控制 != null)
        {
            _Mono.StopCoroutine(_Cor_攻击控制);
            _Cor_攻击控制 = null;
        }
    }

    public override void OnUpdate()
    {

    }

    private protected void F_更新攻击方向()
    {
        _目标位置 = _Data._Pos_追击目标位置;
        Vector2 f = _Mono.transform.position;
        _攻击方向 = (_目标位置 - f).normalized;

        // Keeps the scale magnitude and only flips the sign of x to face the target. A scale of
        // 1.5 with the target on the left gives (-1.5, 1.5, 1.5).
        float abs = Mathf.Abs(_Mono.transform.localScale.x);
        _Mono.transform.localScale = new Vector3(
            _攻击方向.x > 0 ? abs : - abs , abs, abs);
    }


    IEnumerator Cor_攻击控制()
    {
        _Ani.Play("攻击_1");
        // Each wait runs as a nested coroutine on _Data._Mono组件, and the loop resumes only when
        // that wait finishes.
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.75f));

        for (int i = 0; i < 3; i++)
        {
            F_更新攻击方向();

            // The aim is recomputed from the orb, not the body, so each ball heads from its spawn
            // point to the target. The call above only updates facing.
            _目标位置 = _Data._Pos_追击目标位置;
            Vector2 pos_法球 = _Mono_火长老._Tsf_法球.position;
            _攻击方向 = (_目标位置 - pos_法球).normalized;

            BELTELIO_MonoSingleton<AudioManager>.Instance.F_Play_SFX_呱呱释放电球();

            UnityEngine.Object.Instantiate(_Mono_火长老._雷电球Prefab, pos_法球,
                Quaternion.identity)
                .F_Init(_攻击方向, _Mono组件._C_攻击判断._伤害);
            yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.33f));
        }
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.2f));
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.2f));
        _Mono.ChangeState(EnemyStateName_Type.站立);
    }
}

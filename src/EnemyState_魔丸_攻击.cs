/*
 * An attack state for 魔丸. Init caches five move-value records. Each entry picks sequence 1 to 4 at
 * random, or the boss's fixed one, and runs it as a coroutine on _Mono组件. The sequences set
 * damage, drive the rigidbody and animations, and end in 站立, sometimes after Cor_降落. OnUpdate
 * steers velocity only while _跟随移动 is set. OnExit stops the coroutines and restores the drag saved
 * on entry, a dynamic body, the collider and collisions between layer 6 and layers 3 and 10.
 */
using System.Collections.Generic;
using BELTELIO;
using UnityEngine;

public class EnemyState_魔丸_攻击 : EnemyState_Boss
{
    EnemyAI_魔丸 _Mono_魔丸;
    DataInfo_Enemy招式数值 喷吐气流;
    DataInfo_Enemy招式数值 龙车;
    DataInfo_Enemy招式数值 回顶;
    DataInfo_Enemy招式数值 喷吐龙卷风;
    DataInfo_Enemy招式数值 火浪;
    public override EnemyState_Base Init(Enemy_StateData_Base data)
    {
        _Mono_魔丸 = (EnemyAI_魔丸)data._Mono;
        喷吐气流 = BELTELIO.BELTELIO_MonoSingleton<MyDataManager>.Instance._SOData_Enemy.F_招式数值(20001);
        龙车 = BELTELIO.BELTELIO_MonoSingleton<MyDataManager>.Instance._SOData_Enemy.F_招式数值(20002);
        回顶 = BELTELIO.BELTELIO_MonoSingleton<MyDataManager>.Instance._SOData_Enemy.F_招式数值(20003);
        喷吐龙卷风 = BELTELIO.BELTELIO_MonoSingleton<MyDataManager>.Instance._SOData_Enemy.F_招式数值(20004);
        火浪 = BELTELIO.BELTELIO_MonoSingleton<MyDataManager>.Instance._SOData_Enemy.F_招式数值(20005);

        return base.Init(data);
    }

    Vector2 _目标位置;
    Vector2 _攻击方向;
    /// <summary>
    /// Drag is saved on entry because the sequences change it and OnExit puts this value back.
    /// </summary>
    float _EnterDrag;
    bool _跟随移动;
    Vector2 _MoveDirSpeed;
    public override void OnUpdate()
    {
        if (_跟随移动)
        {
            // With a lerp factor of 10.9 * deltaTime at 60 fps, about 0.18 of the gap to
            // _MoveDirSpeed closes each frame.
            _Rb2D.velocity = Vector2.Lerp(_Rb2D.velocity, _MoveDirSpeed, 10.9f * Time.deltaTime);
        }
    }
    public override void OnEnter()
    {
        _跟随移动 = false;
        _Rb2D.velocity = Vector2.zero;
        _EnterDrag = _Rb2D.drag;
        // Stopping the component's coroutines before a new sequence keeps an older one from
        // running alongside it.
        _Data._Mono组件.StopAllCoroutines();
        F_攻击();
    }
    int _攻击序号 = 1;
    List<int> _出招序号表 = new List<int>() { 1, 2, 3, 4 };
    public override void OnExit()
    {
        _Data._Mono组件.StopAllCoroutines();
        _跟随移动 = false;
        _Rb2D.bodyType = RigidbodyType2D.Dynamic;
        _Mono组件._Co2D_自身碰撞器.enabled = true;
        _Rb2D.drag = _EnterDrag;
        Physics2D.IgnoreLayerCollision(6, 3, false);
        Physics2D.IgnoreLayerCollision(6, 10, false);
    }
    void F_攻击()
    {
        // A fixed sequence from the boss overrides the random pick. A value outside 1–4 starts no
        // coroutine, so nothing here changes state.
        _攻击序号 = _出招序号表.GetRandom();
        if (_Mono_魔丸._开启固定出招)
        {
            _攻击序号 = _Mono_魔丸._固定出招序号;
        }
        switch (_攻击序号)
        {
            case 1:
                _Mono组件.StartCoroutine(Cor_喷吐气流());
                break;
            // Sequences 2 and 3 both run Cor_龙车.
            case 2:
                _Mono组件.StartCoroutine(Cor_龙车());
                break;
            case 3:
                _Mono组件.StartCoroutine(Cor_龙车());
                break;
            case 4:
                _Mono组件.StartCoroutine(Cor_攻击_喷吐龙卷风());
                break;
            default:
                break;
        }
    }
    void F_发射弓箭(Vector2 dir)
    {
    }
    void F_生成风弹(Vector2 pos, Vector2 dir, float 距离)
    {
        var 风弹 = GameObject.Instantiate<Enemy_火焰山土地_散射墨弹>(_Mono_魔丸._风弹_Prefab, pos, Quaternion.identity);
        风弹.F_设置伤害(_Data._Atk * 喷吐龙卷风._伤害系数, 0f, 喷吐龙卷风._击退力度);
        风弹.F_Init_生成(dir, 距离);
        // The callback checks that the projectile still exists before calling F_生成电圈 at its last
        // position.
        风弹.F_发射_结束后销毁(DG.Tweening.Ease.InCubic, () => { if (风弹 != null && 风弹.gameObject != null) F_生成电圈(风弹.transform.position); });
    }
    void F_生成电圈(Vector2 pos)
    {
        //生成特效
        MonoTool_自动销毁_计时.G_生成_物体_自动销毁(_Mono_魔丸._电圈_Prefab, pos);
        //生成判定
        var gen = MonoTool_自动销毁_计时.G_生成_物体_自动销毁(_Mono_魔丸._C_风弹扬尘_Prefab, pos);
        //数值信息
        gen._伤害 = 喷吐龙卷风._伤害系数 * _Data._Atk;
        // Knockback, like damage, comes from the 喷吐龙卷风 record, the same values the projectile
        // uses.
        gen._击退力度 = 喷吐龙卷风._击退力度;
        gen._是地面伤害 = false;
    }
    void F_更新攻击方向()
    {
        _目标位置 = _Data._Pos_追击目标位置;
        var 自身位置 = (Vector2)_Mono.transform.position;
        _攻击方向 = (_目标位置 - 自身位置).normalized;
        _Mono.transform.localScale =new Vector3(_攻击方向.x>0f?1:-1,1f,1f);
    }
    System.Collections.IEnumerator Cor_喷吐气流()
    {
        _Ani.Play("攻击_1_喷吐气流", 0, 0f);
        _Mono组件._C_攻击判断._伤害 = _Mono._Data._Atk * 喷吐气流._伤害系数;
        _Mono组件._C_攻击判断._击退力度 = 喷吐气流._击退力度;
        _Rb2D.velocity = Vector2.zero;
        F_更新攻击方向();
        // Each wait runs on _Mono组件, so OnExit's StopAllCoroutines ends both the wait and the
        // sequence.
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.66f));
        F_更新攻击方向();
        _Rb2D.drag = 0f;
        _跟随移动 = true;
        // The loop makes 36 steps of 0.1 s, so the boss homes on the target at 5.56 units per
        // second for about 3.6 seconds.
        for (int i = 0; i < 36; i++)
        {
            F_更新攻击方向();
            _MoveDirSpeed = 5.56f * _攻击方向;
            yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.1f));
        }
        _跟随移动 = false;
        // With probability 0.32 the sequence ends with Cor_降落 instead of going straight to 站立.
        if (Random.value < 0.32f)
        {
            _Mono组件.StartCoroutine(Cor_降落());
        }
        else
        {
            _Mono.ChangeState(EnemyStateName_Type.站立);
        }
    }
    System.Collections.IEnumerator Cor_龙车()
    {
        _Ani.Play("攻击_2_龙车", 0, 0f);
        _Mono组件._C_攻击判断._伤害 = _Mono._Data._Atk * 龙车._伤害系数;
        _Mono组件._C_攻击判断._击退力度 = 龙车._击退力度;
        _Rb2D.velocity = Vector2.zero;
        F_更新攻击方向();
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.5f));
        F_更新攻击方向();
        //冲刺
        _Rb2D.drag = 1.33f;
        float dis = Vector2.Distance(_Mono组件.transform.position, _目标位置 + _攻击方向 * 2f);
        float speed = 38f;
        // The boss charges at 38 units per second. Drag then steps through 1.33, 1.88 and 5 over
        // 0.66 s and 0.33 s to brake it before the recovery animation.
        _Rb2D.velocity = _攻击方向 * speed;
        float count = dis / speed;
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.66f));
        _Rb2D.drag = 1.88f;
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.33f));
        _Rb2D.drag = 5f;
        _Ani.Play("攻击_2_龙车后摇");
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.66f));
        _目标位置 = _Data._Pos_追击目标位置;
        var 自身位置 = (Vector2)_Mono.transform.position;
        var 目标vec = _目标位置 - 自身位置;
        var 目标dis = 目标vec.magnitude;
        _攻击方向 = 目标vec / 目标dis;

        // This is the angle between the target direction and the facing taken from localScale.x.
        // Over 110° means the target is mostly behind the boss.
        float 目标夹角角度 = Vector2.Angle(_攻击方向, new Vector2(_Mono.transform.localScale.x, 0f));
        // For example, a target 8 units away at 150° triggers 攻击_3_后顶 at 28, then 24 units per
        // second. A target at 14 units, or at 90°, only makes the boss wait 1 s.
        if (目标dis < 12f && 目标夹角角度 > 110f)
        {
            _Ani.Play("攻击_3_后顶");
            _Mono组件._C_攻击判断._伤害 = _Mono._Data._Atk * 回顶._伤害系数;
            _Mono组件._C_攻击判断._击退力度 = 回顶._击退力度;
            _Rb2D.velocity = _攻击方向 * 28f;
            yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.1f));
            _Rb2D.velocity = _攻击方向 * 24f;
            yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(1f));
            _Mono.ChangeState(EnemyStateName_Type.站立);
        }
        else
        {
            yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(1f));
            _Mono.ChangeState(EnemyStateName_Type.站立);
        }
    }


    System.Collections.IEnumerator Cor_攻击_喷吐龙卷风()
    {
        _Ani.Play("攻击_4_喷吐龙卷风", 0, 0f);
        _Rb2D.velocity = Vector2.zero;
        F_更新攻击方向();
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(1f));
        F_更新攻击方向();
        F_生成风弹(_Mono_魔丸._Tsf_风弹.position, ((Vector2)(_Data._Pos_追击目标位置 - _Mono_魔丸._Tsf_风弹.position)).normalized, Vector2.Distance(_Data._Pos_追击目标位置, _Mono_魔丸._Tsf_风弹.position));
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.25f));
        if (Random.value < 0.32f)
        {
            _Mono组件.StartCoroutine(Cor_降落());
        }
        else
        {
            _Mono.ChangeState(EnemyStateName_Type.站立);
        }
    }
    System.Collections.IEnumerator Cor_降落()
    {
        _Ani.Play("降落", 0, 0f);
        _Rb2D.velocity = Vector2.zero;
        // Landing holds still for a random 2.8 to 4.8 seconds before returning to 站立.
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(Random.Range(2.8f, 4.8f)));
        _Mono.ChangeState(EnemyStateName_Type.站立);
    }
}

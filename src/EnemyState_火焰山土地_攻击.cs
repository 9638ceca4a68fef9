/*
 * Runs the boss attack state. On entry it picks an attack number, taken at random from 1–5 or
 * fixed when the boss turns that on, and starts the matching coroutine. Each attack coroutine
 * plays an animation and turns toward the chase target. It then pushes the rigidbody away from the
 * target at set moments, spawns projectiles through the boss's getter methods and ends by
 * switching to the standing state. The first attack begun below 60% HP becomes a one-time summon
 * instead. OnExit stops the coroutines and restores body type, collider, drag and layer
 * collisions.
 */
using DG.Tweening;
using BELTELIO;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 火焰山土地 攻击
/// </summary>
public class EnemyState_火焰山土地_攻击 : EnemyState_Boss
{
    private EnemyAI_火焰山土地 _Mono_火焰山土地;

    public EnemyState_火焰山土地_攻击() : base()
    {
        // The initial 10 matches no case in F_攻击; it is overwritten at the start of every attack.
        _攻击序号 = 10;
        _出招序号表 = new List<int>() { 1, 2, 3, 4, 5 };
    }
    public override EnemyState_Base Init(Enemy_StateData_Base data)
    {
        // The cast requires the data's owner to be the boss-specific component; any other type
        // throws InvalidCastException here.
        _Mono_火焰山土地 = (EnemyAI_火焰山土地)data._Mono;
        return base.Init(data);
    }
    public override void OnUpdate()
    {
        if (_跟随移动)
        {
            // The lerp factor is about 0.18 at 60 fps (10.9 × 0.0167), so velocity closes roughly
            // 18% of the gap to _MoveDirSpeed each frame.
            _Rb2D.velocity = Vector2.Lerp(_Rb2D.velocity, _MoveDirSpeed, Time.deltaTime * 10.9f);
        }
    }
    public override void OnEnter()
    {
        // The attack-range scale is applied once per state instance, on the first entry only.
        if (!_已经重置攻击范围)
        {
            _已经重置攻击范围 = true;
            _Data._Mono组件._攻击范围.transform.localScale = _Mono_火焰山土地._Size_攻击范围;
        }
        _跟随移动 = false;
        _Rb2D.velocity = Vector2.zero;
        // Drag is saved so OnExit can put it back.
        _EnterDrag = _Rb2D.drag;
        _Data._Mono组件.StopAllCoroutines();
        F_攻击();
    }
    public override void OnExit()
    {
        _Data._Mono组件.StopAllCoroutines();
        _跟随移动 = false;
        _Rb2D.bodyType = RigidbodyType2D.Dynamic;
        _Mono组件._Co2D_自身碰撞器.enabled = true;
        _Rb2D.drag = _EnterDrag;
        // Collision between layer 6 and layers 3 and 10 is re-enabled every time the state is
        // left.
        Physics2D.IgnoreLayerCollision(6, 3, false);
        Physics2D.IgnoreLayerCollision(6, 10, false);
    }

    private Vector2 _目标位置;
    private Vector2 _攻击方向;
    private bool _跟随移动;
    private Vector2 _MoveDirSpeed;
    private bool _已经重置攻击范围;
    private int _攻击序号;
    private List<int> _出招序号表;
    private bool _已召唤阴兵;
    private float _EnterDrag;
    private void F_攻击()
    {
        _攻击序号 = _出招序号表.GetRandom();

        // The boss's fixed-attack flag overrides the random pick.
        if (_Mono_火焰山土地._开启固定出招)
        {
            _攻击序号 = _Mono_火焰山土地._固定出招序号;
        }

        // This check comes after the pick, so the summon wins. For example, with 1000 max HP, the
        // first attack begun at 599 HP or less summons instead, once per state instance.
        if (!_已召唤阴兵 && _Data._Curr生命 < _Data._MaxHP * 0.6f)
        {
            _已召唤阴兵 = true;
            _Mono组件.StartCoroutine(Cor_攻击_召唤阴兵());
            return;
        }

        switch (_攻击序号)
        {
            case 1:
                _Mono组件.StartCoroutine(Cor_攻击_跃起散射墨弹());
                break;
            case 2:
                _Mono组件.StartCoroutine(Cor_攻击_后跃追踪墨弹());
                break;
            case 3:
                _Mono组件.StartCoroutine(Cor_攻击_生成墨球());
                break;
            case 4:
                _Mono组件.StartCoroutine(Cor_攻击_墨刃波());
                break;
            case 5:
                _Mono组件.StartCoroutine(Cor_攻击_墨球化柱());
                break;
        }
    }
    private void F_发射墨弹(Vector2 dir)
    {
        BELTELIO_MonoSingleton<AudioManager>.Instance.F_Play_SFX_弓狼射箭();
    }
    private void F_更新攻击方向()
    {
        _目标位置 = _Data._Pos_追击目标位置;
        Vector2 nowPos = _Mono.transform.position;
        // The direction is unit length, or zero if the target is exactly on the boss. The sprite
        // flips by the sign of x, and an x of 0 counts as -1.
        _攻击方向 = (_目标位置 - nowPos).normalized;
        _Mono.transform.localScale = new Vector3(_攻击方向.x > 0 ? 1 : -1, 1, 1);
    }

    private void F_发射一组_散射墨弹()
    {
        Vector2 目标位置 = _Data._Pos_追击目标位置;
        Vector2 差 = ((Vector2)_Mono_火焰山土地._Tsf_球初始.position - 目标位置);
        // The distance is padded by 2.5 and then clamped. A gap of 10 gives 12.5, raised to 15; a
        // gap of 30 gives 32.5, cut to 25.
        float 距离 = (差.magnitude + 2.5f);
        距离 = Mathf.Clamp(距离, 15f, 25f);

        // The fan is built around the facing direction from the sprite's scale, not the aimed
        // direction.
        Vector2 dir = new Vector2(_Mono.transform.localScale.x > 0 ? 1 : -1, 0);
        Debug.LogError(距离);
        // i runs from -3 to 3, giving seven shots rotated from -36 to 36 in steps of 12.
        for (int i = -3; i <= 3; i++)
        {
            int 角度 = i;
            Vector2 temp = dir.Rotate(角度 * 12);
            Enemy_火焰山土地_散射墨弹 墨弹 = _Mono_火焰山土地.F_Get_散射弹();
            墨弹.F_Init_生成(temp, 距离);
            墨弹.F_发射_结束后销毁();
        }
    }
    private void F_发射一组_追踪墨弹()
    {
        Transform tsf = _Data._Tsf_追击目标;
        for (int i = 0; i < 3; i++)
        {
            Enemy_火焰山土地_追踪墨弹 墨弹 = _Mono_火焰山土地.F_Get_追踪弹();
            墨弹.F_Init_生成(tsf);
            // Index i reads the i-th entry of both marker arrays, so each must hold at least three
            // transforms. The launch delays 0.6, 0.72 and 0.84 stagger the three shots.
            墨弹.F_到达预备位置(_Mono_火焰山土地._Tsf_追踪墨弹[i].position, _Mono_火焰山土地._Tsf_追踪墨弹_上[i].localPosition.y);
            墨弹.F_延时发射(0.6f + 0.12f * i);
        }
    }
    private void F_发射一组_原地墨弹()
    {
        Vector2 目标位置 = _Data._Pos_追击目标位置;
        // The target point is jittered by up to ±2.2 horizontally and ±1.2 vertically before the
        // spawn box is built around it.
        目标位置.x += Random.Range(-2.2f, 2.2f);
        目标位置.y += Random.Range(-1.2f, 1.2f);

        Vector2 左下 = 目标位置 - _Mono_火焰山土地._Size_原地墨弹 / 2;
        Vector2 右上 = 目标位置 + _Mono_火焰山土地._Size_原地墨弹 / 2;

        // Clamping to the arena corner markers keeps the box inside the arena. Near a wall the box
        // shrinks rather than shifts.
        左下.x = Mathf.Max(左下.x, _Mono_火焰山土地._Tsf_左下.position.x);
        左下.y = Mathf.Max(左下.y, _Mono_火焰山土地._Tsf_左下.position.y);

        右上.x = Mathf.Min(右上.x, _Mono_火焰山土地._Tsf_右上.position.x);
        右上.y = Mathf.Min(右上.y, _Mono_火焰山土地._Tsf_右上.position.y);

        // Eight balls are spawned at uniform random points in the clamped box.
        for (int i = 0; i < 8; i++)
        {
            _Mono_火焰山土地.F_Get_原地弹(new Vector2(
                Random.Range(左下.x, 右上.x),
                Random.Range(左下.y, 右上.y))).F_Init();
        }
    }
    private void F_发射一组_墨球化柱()
    {
        Vector2 左下 = _Mono_火焰山土地._Tsf_左下.position;
        Vector2 右上 = _Mono_火焰山土地._Tsf_右上.position;

        // 72 pillars are scattered uniformly over the whole rectangle between the two corner
        // markers.
        for (int i = 0; i < 72; i++)
        {
            _Mono_火焰山土地.F_Get_化柱弹(new Vector2(
                Random.Range(左下.x, 右上.x),
                Random.Range(左下.y, 右上.y))).F_Init();
        }
    }
    private IEnumerator Cor_攻击_跃起散射墨弹()
    {
        _Ani.Play("跃起散射墨弹", 0, 0);
        _Rb2D.velocity = Vector2.zero;
        F_更新攻击方向();
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.4f));
        // The velocity is opposite the attack direction, so the leap moves away from the target.
        // The speed is 28 here, against 18, 12, 15 and 3 in the other attacks.
        _Rb2D.velocity =  - _攻击方向 * 28;
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(1.05f));
        F_发射一组_散射墨弹();
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(1.09f));
        _Mono.ChangeState(EnemyStateName_Type.站立);
    }
    private IEnumerator Cor_攻击_后跃追踪墨弹()
    {
        _Ani.Play("后跃追踪墨弹", 0, 0);
        _Rb2D.velocity = Vector2.zero;
        F_更新攻击方向();
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.5f));
        _Rb2D.velocity = -_攻击方向  * 18;
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.25f));
        // The backward push is reapplied before each of the three volleys.
        _Rb2D.velocity = -_攻击方向 * 18;
        F_发射一组_追踪墨弹();
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.58f));
       

        _Rb2D.velocity = -_攻击方向 * 18;
        F_发射一组_追踪墨弹();
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.46f));
       
        _Rb2D.velocity = -_攻击方向 * 18;
        F_发射一组_追踪墨弹();
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.56f));
        _Mono.ChangeState(EnemyStateName_Type.站立);
    }
    private IEnumerator Cor_攻击_生成墨球()
    {
        _Ani.Play("生成墨球", 0, 0);
        _Rb2D.velocity = Vector2.zero;
        F_更新攻击方向();
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(1.2f));


        _Rb2D.velocity = -_攻击方向 * 3;
        F_发射一组_原地墨弹();
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.56f));
        _Mono.ChangeState(EnemyStateName_Type.站立);
    }
    private IEnumerator Cor_攻击_墨刃波()
    {
        _Ani.Play("墨刃波", 0, 0);
        _Rb2D.velocity = Vector2.zero;
        F_更新攻击方向();
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.33f));

        _Rb2D.velocity = -_攻击方向 * 12;
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.1f));
        _Rb2D.velocity = -_攻击方向 * 12;
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.1f));
        _Rb2D.velocity = -_攻击方向 * 12;
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.3f));
        // Aim is refreshed twice during the wind-up, and the blade uses the direction taken just
        // before launch.
        F_更新攻击方向();
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.42f));
        F_更新攻击方向();
        _Rb2D.velocity = -_攻击方向 * 15;
        F_发射墨刃波(_Data._Mono组件._C_弹道_剑气Prefab);

        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.41f));
        _Mono.ChangeState(EnemyStateName_Type.站立);
    }
    private void F_发射墨刃波(C_弹道 prefab)
    {
        BELTELIO_MonoSingleton<AudioManager>.Instance.F_Play_SFX_弓狼射箭();

        //计算比例，渐进与倾斜  x : y = 3 : -1
        float 横 = Mathf.Abs(_攻击方向.x);
        float 纵 = Mathf.Abs(_攻击方向.y);
        // If the vertical part is under a third of the horizontal, the aim is kept. Otherwise y is
        // rescaled to ±0.33·|x| and the vector renormalised. For example, (0.6, 0.8) has 0.8 ≥
        // 0.198, so it becomes normalize(0.6, 0.198) ≈ (0.95, 0.31).
        Vector2 dir = 纵 < 横 * 0.33f ? _攻击方向 : new Vector2(_攻击方向.x, (_攻击方向.y / 纵) * 横 * 0.33f).normalized;

        // Damage is the boss's blade coefficient multiplied by the data's attack value.
        Object.Instantiate(prefab, _Mono.transform.position, Quaternion.identity).F_Init(
            dir,
            _Mono_火焰山土地.墨刃波._伤害系数 * _Data._Atk,
            _Mono_火焰山土地.墨刃波._击退力度);
    }
    private IEnumerator Cor_攻击_墨球化柱()
    {
        _Ani.Play("墨球化柱", 0, 0);
        _Rb2D.velocity = Vector2.zero;
        F_更新攻击方向();
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(1.2f));
        _Rb2D.velocity = -_攻击方向 * 3;
        F_发射一组_墨球化柱();
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.56f));
        _Mono.ChangeState(EnemyStateName_Type.站立);
    }
    private IEnumerator Cor_攻击_召唤阴兵()
    {
        _Ani.Play("召唤阴兵", 0, 0);
        _Rb2D.velocity = Vector2.zero;
        F_更新攻击方向();
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(1.2f));
        _Rb2D.velocity = -_攻击方向 * 3;

        // Each summoned unit is shown, made fully transparent, then faded in with its shadow over
        // one second.
        foreach (var item in _Mono_火焰山土地._Enemy_阳阴兵)
        {
            item.F_显示();
            item._Data._Mono组件._SR_Model.SetAlpha(0);
            item._Data._Mono组件._SR_影子.SetAlpha(0);
            item._Data._Mono组件._SR_Model.DOFade(1, 1.0f);
            item._Data._Mono组件._SR_影子.DOFade(1, 1.0f);
        }

        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.56f));
        _Mono.ChangeState(EnemyStateName_Type.站立);
    }
}

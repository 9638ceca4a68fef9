using System.Collections;
using BELTELIO;
using UnityEngine;

/// <summary>
/// Attack state for 毒敌大王: one move chosen on entry (or _固定出招序号 while _开启固定出招). The
/// tail moves bend EnemyAI_毒敌大王_尾巴, keep its shadow line on the tail nodes and switch the tail's
/// edge hitbox on for the strike; the venom move drops _C_毒液_Prefab at the target. Each move ends
/// in 站立.
/// </summary>
public class EnemyState_毒敌大王_攻击 : EnemyState_Boss
{
    //招式数值
    private DataInfo_Enemy招式数值 尾后针;
    private DataInfo_Enemy招式数值 尾巴横扫;
    private DataInfo_Enemy招式数值 毒液;
    private DataInfo_Enemy招式数值 扑咬;

    Vector2 _目标位置, _攻击方向;
    private Coroutine _Cor_攻击;
    private float _EnterDrag;
    private EnemyAI_毒敌大王 _Mono_毒敌大王;
    private C_攻击判断 _C_尾巴攻击判断;

    public override EnemyState_Base Init(Enemy_StateData_Base data)
    {
        _Mono_毒敌大王 = (EnemyAI_毒敌大王)data._Mono;
        _C_尾巴攻击判断 = _Mono_毒敌大王._Edge_尾巴攻击区域.GetComponent<C_攻击判断>();
        尾后针 = MyDataManager.Instance._SOData_Enemy.F_招式数值(12001);
        尾巴横扫 = MyDataManager.Instance._SOData_Enemy.F_招式数值(12002);
        毒液 = MyDataManager.Instance._SOData_Enemy.F_招式数值(12003);
        扑咬 = MyDataManager.Instance._SOData_Enemy.F_招式数值(12004);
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

        int 序号;
        if (_Mono_毒敌大王._开启固定出招)
        {
            序号 = _Mono_毒敌大王._固定出招序号;
        }
        else
        {
            // Near the target the tail and the bite; farther off the venom or the tail sting.
            float 距离 = Vector2.Distance(_Mono.transform.position, _Data._Pos_追击目标位置);
            序号 = 距离 < 6f ? Random.Range(1, 5) : (Random.value < 0.6f ? 3 : 1);
        }
        switch (序号)
        {
            case 1: _Cor_攻击 = _Mono组件.StartCoroutine(Cor_尾后针()); break;
            case 2: _Cor_攻击 = _Mono组件.StartCoroutine(Cor_尾巴横扫()); break;
            case 3: _Cor_攻击 = _Mono组件.StartCoroutine(Cor_毒液()); break;
            default: _Cor_攻击 = _Mono组件.StartCoroutine(Cor_扑咬()); break;
        }
    }

    public override void OnExit()
    {
        if (_Cor_攻击 != null)
        {
            _Data._Mono组件.StopCoroutine(_Cor_攻击);
            _Cor_攻击 = null;
        }
        _Mono_毒敌大王._Edge_尾巴攻击区域.gameObject.SetActive(false);
        _Mono_毒敌大王._毒敌大王_尾巴.F_应用旋转角度(0);
        F_更新尾巴影子();
        _Rb2D.drag = _EnterDrag;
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

    void F_更新尾巴影子()
    {
        var lr = _Mono_毒敌大王._LR_尾巴_影子;
        lr.positionCount = 4;
        lr.SetPosition(0, _Mono_毒敌大王._Tsf_尾巴_3.position);
        lr.SetPosition(1, _Mono_毒敌大王._Tsf_尾巴_4.position);
        lr.SetPosition(2, _Mono_毒敌大王._Tsf_尾巴_5.position);
        lr.SetPosition(3, _Mono_毒敌大王._Tsf_尾巴末端节点.position);
    }

    /// <summary>
    /// Bends the tail from one angle to another over the time, the shadow following each frame.
    /// </summary>
    IEnumerator Cor_弯曲尾巴(float 起始角度, float 结束角度, float 时间)
    {
        float t = 0f;
        while (t < 时间)
        {
            if (_Mono._Is被定 == false)
            {
                t += Time.deltaTime;
            }
            _Mono_毒敌大王._毒敌大王_尾巴.F_应用旋转角度(Mathf.Lerp(起始角度, 结束角度, t / 时间));
            F_更新尾巴影子();
            yield return null;
        }
    }

    void F_尾巴伤害(DataInfo_Enemy招式数值 招式, bool 开启)
    {
        _C_尾巴攻击判断._伤害 = _Mono._Data._Atk * 招式._伤害系数;
        _C_尾巴攻击判断._击退力度 = 招式._击退力度;
        _Mono_毒敌大王._Edge_尾巴攻击区域.gameObject.SetActive(开启);
    }

    IEnumerator Cor_尾后针()
    {
        _Ani.Play("尾后针", 0, 0f);
        F_更新攻击方向();
        // Draws the tail back, then snaps it forward with the sting's hitbox on.
        yield return _Data._Mono组件.StartCoroutine(Cor_弯曲尾巴(0f, -10f, 0.6f));
        AudioManager.Instance.F_Play_SFX_尾后针();
        F_尾巴伤害(尾后针, true);
        yield return _Data._Mono组件.StartCoroutine(Cor_弯曲尾巴(-10f, 5f, 0.15f));
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.3f));
        F_尾巴伤害(尾后针, false);
        yield return _Data._Mono组件.StartCoroutine(Cor_弯曲尾巴(5f, 0f, 0.4f));

        _Mono.ChangeState(EnemyStateName_Type.站立);
    }

    IEnumerator Cor_尾巴横扫()
    {
        _Ani.Play("尾巴横扫", 0, 0f);
        F_更新攻击方向();
        yield return _Data._Mono组件.StartCoroutine(Cor_弯曲尾巴(0f, 5f, 0.4f));
        F_尾巴伤害(尾巴横扫, true);
        yield return _Data._Mono组件.StartCoroutine(Cor_弯曲尾巴(5f, -10f, 0.35f));
        F_尾巴伤害(尾巴横扫, false);
        yield return _Data._Mono组件.StartCoroutine(Cor_弯曲尾巴(-10f, 0f, 0.4f));

        _Mono.ChangeState(EnemyStateName_Type.站立);
    }

    IEnumerator Cor_毒液()
    {
        // Three venom splashes where the target stands, thrown from the tail's tip.
        _Ani.Play("毒液", 0, 0f);
        for (int i = 0; i < 3; i++)
        {
            F_更新攻击方向();
            yield return _Data._Mono组件.StartCoroutine(Cor_弯曲尾巴(0f, -6f, 0.3f));
            AudioManager.Instance.F_Play_SFX_投掷();
            var 毒液_P = Object.Instantiate(_Mono_毒敌大王._C_毒液_Prefab, _目标位置, Quaternion.identity);
            毒液_P._伤害 = _Data._Atk * 毒液._伤害系数;
            毒液_P._击退力度 = 毒液._击退力度;
            毒液_P._是地面伤害 = true;
            yield return _Data._Mono组件.StartCoroutine(Cor_弯曲尾巴(-6f, 0f, 0.2f));
        }
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.4f));

        _Mono.ChangeState(EnemyStateName_Type.站立);
    }

    IEnumerator Cor_扑咬()
    {
        _Ani.Play("扑咬", 0, 0f);
        _Mono组件._C_攻击判断._伤害 = _Mono._Data._Atk * 扑咬._伤害系数;
        _Mono组件._C_攻击判断._击退力度 = 扑咬._击退力度;
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.4f));
        F_更新攻击方向();
        _Rb2D.velocity = _攻击方向 * 30f;
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.6f));

        _Mono.ChangeState(EnemyStateName_Type.站立);
    }
}

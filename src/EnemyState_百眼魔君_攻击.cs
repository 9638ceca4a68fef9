using System.Collections;
using System.Collections.Generic;
using BELTELIO;
using DG.Tweening;
using UnityEngine;

/// <summary>
/// Attack state for 百眼魔君: one move chosen on entry (or _固定出招序号 while _开启固定出招). The
/// tail sweep switches the tail's sprite and hitbox on; 电光炮 fires thunder balls from _Tsf_电光炮;
/// the eye move raises eyes in _Tsf_眼球生成范围, each marking the target with a trail and calling a
/// big strike there; 吞剑 swallows the sword (the AI's 2 s window), sends the talismans up and drops
/// strikes around _Tsf_插地剑. Each move ends in 站立.
/// </summary>
public class EnemyState_百眼魔君_攻击 : EnemyState_Boss
{
    //招式数值
    private DataInfo_Enemy招式数值 尾巴横扫;
    private DataInfo_Enemy招式数值 电光炮;
    private DataInfo_Enemy招式数值 眼球落雷;
    private DataInfo_Enemy招式数值 吞剑落雷;

    Vector2 _目标位置, _攻击方向;
    private Coroutine _Cor_攻击;
    private float _EnterDrag;
    private EnemyAI_百眼魔君 _Mono_百眼魔君;
    private readonly List<EnemyAI_百眼魔君_眼球> _List_眼球 = new List<EnemyAI_百眼魔君_眼球>();

    public override EnemyState_Base Init(Enemy_StateData_Base data)
    {
        _Mono_百眼魔君 = (EnemyAI_百眼魔君)data._Mono;
        尾巴横扫 = MyDataManager.Instance._SOData_Enemy.F_招式数值(16001);
        电光炮 = MyDataManager.Instance._SOData_Enemy.F_招式数值(16002);
        眼球落雷 = MyDataManager.Instance._SOData_Enemy.F_招式数值(16003);
        吞剑落雷 = MyDataManager.Instance._SOData_Enemy.F_招式数值(16004);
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
        if (_Mono_百眼魔君._开启固定出招)
        {
            序号 = _Mono_百眼魔君._固定出招序号;
        }
        else
        {
            float 距离 = Vector2.Distance(_Mono.transform.position, _Data._Pos_追击目标位置);
            序号 = 距离 < 6f ? (Random.value < 0.6f ? 1 : 4) : Random.Range(2, 5);
        }
        switch (序号)
        {
            case 1: _Cor_攻击 = _Mono组件.StartCoroutine(Cor_尾巴横扫()); break;
            case 2: _Cor_攻击 = _Mono组件.StartCoroutine(Cor_电光炮()); break;
            case 3: _Cor_攻击 = _Mono组件.StartCoroutine(Cor_眼球落雷()); break;
            default: _Cor_攻击 = _Mono组件.StartCoroutine(Cor_吞剑()); break;
        }
    }

    public override void OnExit()
    {
        if (_Cor_攻击 != null)
        {
            _Data._Mono组件.StopCoroutine(_Cor_攻击);
            _Cor_攻击 = null;
        }
        _Mono_百眼魔君._Co2D_尾巴.gameObject.SetActive(false);
        _Mono_百眼魔君._SR_尾巴.gameObject.SetActive(false);
        foreach (var 符纸 in _Mono_百眼魔君._List_符纸)
        {
            if (符纸 != null) 符纸.F_归位();
        }
        foreach (var 眼球 in _List_眼球)
        {
            if (眼球 != null) 眼球.F_销毁();
        }
        _List_眼球.Clear();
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

    void F_生成大落雷(Vector2 pos, DataInfo_Enemy招式数值 招式)
    {
        var 落雷_P = Object.Instantiate(_Mono_百眼魔君._C_大落雷_Prefab, pos, Quaternion.identity);
        落雷_P._伤害 = 招式._伤害系数 * _Data._Atk;
        落雷_P._击退力度 = 招式._击退力度;
        AudioManager.Instance.F_Play_SFX_大落雷();
    }

    IEnumerator Cor_尾巴横扫()
    {
        // The tail's hitbox carries its own C_攻击判断; showing it with the sprite starts the hit.
        _Ani.Play(_Mono_百眼魔君._吞剑中 ? "尾巴横扫_无刀" : "尾巴横扫", 0, 0f);
        F_更新攻击方向();
        var 尾巴 = _Mono_百眼魔君._Co2D_尾巴.GetComponent<C_攻击判断>();
        尾巴._伤害 = _Data._Atk * 尾巴横扫._伤害系数;
        尾巴._击退力度 = 尾巴横扫._击退力度;
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.4f));
        _Mono_百眼魔君._SR_尾巴.gameObject.SetActive(true);
        _Mono_百眼魔君._Co2D_尾巴.gameObject.SetActive(true);
        _Rb2D.velocity = _攻击方向 * 12f;
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.35f));
        _Mono_百眼魔君._Co2D_尾巴.gameObject.SetActive(false);
        _Mono_百眼魔君._SR_尾巴.gameObject.SetActive(false);
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.4f));

        _Mono.ChangeState(EnemyStateName_Type.站立);
    }

    IEnumerator Cor_电光炮()
    {
        _Ani.Play("电光炮", 0, 0f);
        for (int i = 0; i < 3; i++)
        {
            F_更新攻击方向();
            yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.35f));
            Vector2 起点 = _Mono_百眼魔君._Tsf_电光炮.position;
            AudioManager.Instance.F_Play_SFX_发射();
            Object.Instantiate(_Mono_百眼魔君._C_弹道_雷球_Prefab, 起点, Quaternion.identity).F_Init((_目标位置 - 起点).normalized, _Data._Atk * 电光炮._伤害系数);
        }
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.5f));

        _Mono.ChangeState(EnemyStateName_Type.站立);
    }

    IEnumerator Cor_眼球落雷()
    {
        // Eyes rise at random points of the spawn area (its children mark the corners when it has
        // two), then each one's trail flies to where the target stands and a big strike lands there.
        _Ani.Play("施法", 0, 0f);
        Transform 范围 = _Mono_百眼魔君._Tsf_眼球生成范围;
        for (int i = 0; i < 3; i++)
        {
            Vector2 pos = 范围.position;
            if (范围.childCount >= 2)
            {
                Vector2 a = 范围.GetChild(0).position, b = 范围.GetChild(1).position;
                pos = new Vector2(Random.Range(a.x, b.x), Random.Range(a.y, b.y));
            }
            var 眼球 = Object.Instantiate(_Mono_百眼魔君._C_眼球_Prefab, pos, Quaternion.identity);
            眼球.F_Init();
            _List_眼球.Add(眼球);
            yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.3f));
        }
        foreach (var 眼球 in _List_眼球)
        {
            _目标位置 = _Data._Pos_追击目标位置;
            var 拖尾 = Object.Instantiate(_Mono_百眼魔君._Tsf_眼球_攻击指示拖尾_Prefab, 眼球.transform.position, Quaternion.identity);
            拖尾.DOMove(_目标位置, 0.4f);
            Object.Destroy(拖尾.gameObject, 0.6f);
            yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.4f));
            F_生成大落雷(_目标位置, 眼球落雷);
        }
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.4f));
        foreach (var 眼球 in _List_眼球)
        {
            if (眼球 != null) 眼球.F_销毁();
        }
        _List_眼球.Clear();

        _Mono.ChangeState(EnemyStateName_Type.站立);
    }

    IEnumerator Cor_吞剑()
    {
        // Swallowing the sword opens the AI's damage-reduction window; the talismans fly off and
        // strikes fall by the planted sword and on the target.
        _Ani.Play("吞剑", 0, 0f);
        _Mono_百眼魔君.F_触发吞剑();
        foreach (var 符纸 in _Mono_百眼魔君._List_符纸)
        {
            if (符纸 != null) 符纸.F_隐藏();
        }
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.5f));
        for (int i = 0; i < 3; i++)
        {
            _目标位置 = _Data._Pos_追击目标位置;
            F_生成大落雷(_目标位置, 吞剑落雷);
            F_生成大落雷((Vector2)_Mono_百眼魔君._Tsf_插地剑.position + new Vector2((i - 1) * 3f, 0f), 吞剑落雷);
            yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.5f));
        }
        foreach (var 符纸 in _Mono_百眼魔君._List_符纸)
        {
            if (符纸 != null) 符纸.F_归位();
        }
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.3f));

        _Mono.ChangeState(EnemyStateName_Type.站立);
    }
}

/*
 * Runs the boss that switches between standing on the ground and perching on pillars. It registers
 * five states, with the 追击 slot holding the pillar-climb state. It collects every pillar under the
 * current map's "EnemyList" child. It subscribes to the 沙二郎 death event, which removes this boss
 * behind a smoke effect. The _在地面 flag is shared with the states and is set both here and by them.
 */
using System.Collections.Generic;
using System.Linq;
using BELTELIO;
using UnityEngine;

/// <summary>
/// 沙国王才是BOSS，沙二郎是特殊血量BOSS。用这个脚本集中管理地图里各种特殊处理
/// </summary>
public class EnemyAI_沙国王 : EnemyAI_Boss
{
    public List<Enemy_不济谷柱子> _List_不济谷柱子;
    public Enemy_不济谷柱子 _当前柱子;

    public GameObject _GO_烟雾特效Prefab;
    public C_弹道_石头 _石头Prefab;

    private bool _m在地面 = false;

    /// <summary>
    /// 沙国王2阶段，在地面无敌，上柱子5秒可以攻击。
    /// </summary>
    public bool _在地面
    {
        get { return _m在地面; }
        set
        {
            _m在地面 = value;
            Debug.LogError($"_Data={_Data}");
            Debug.LogError($"_Data._Mono组件={_Data._Mono组件}");
            Debug.LogError($"_Data._Mono组件._Co2D_自身碰撞器={_Data._Mono组件._Co2D_自身碰撞器}");
            // The collider is on only while on the ground. Off the ground, the model is moved to z
            // -4.5.
            _Data._Mono组件._Co2D_自身碰撞器.enabled = value;
            _Data._Mono组件._SR_Model.transform.localPosition = new Vector3(0, 0, _m在地面 ? 0 : -4.5f);
        }
    }


    public override void F_添加状态()
    {
        _FSM.AddState(EnemyStateName_Type.站立, new EnemyState_沙国王_站立().Init(_Data));
        // The 追击 key holds the pillar-climb state, so ChangeState(追击) is how the standing state
        // starts a climb.
        _FSM.AddState(EnemyStateName_Type.追击, new EnemyState_沙国王_上柱子().Init(_Data));
        _FSM.AddState(EnemyStateName_Type.攻击, new EnemyState_沙国王_攻击().Init(_Data));
        _FSM.AddState(EnemyStateName_Type.死亡, new EnemyState_沙国王_死亡().Init(_Data));
        _FSM.AddState(EnemyStateName_Type.受击, new EnemyState_沙国王_受击().Init(_Data));

        _List_不济谷柱子 = BELTELIO_MonoSingleton<MapManager>.Instance.F_得到当前地图().transform.Find("EnemyList")
            .GetComponentsInChildren<Enemy_不济谷柱子>().ToList();
        Debug.LogError($"_List_不济谷柱子>>{_List_不济谷柱子.Count}");
        // Setting the property, not the field, runs the collider and model updates once at start.
        _在地面 = true;

        BELTELIO_MonoSingleton<BELTELIO_EventManager>.Instance.Subscribe(EventArgs_沙二郎死亡._EventID, F_沙二郎死亡);
    }

    public void F_注销_沙二郎死亡()
    {
        BELTELIO_MonoSingleton<BELTELIO_EventManager>.Instance.UnSubscribe(EventArgs_沙二郎死亡._EventID, F_沙二郎死亡);
    }

    public void F_柱子碎裂(Enemy_不济谷柱子 不济谷柱子)
    {
        // Cleared before entering 受击 so that state takes its long stun branch, which sets the flag
        // back to true.
        _在地面 = false;
        transform.position = 不济谷柱子.transform.position;
        ChangeState(EnemyStateName_Type.受击);
    }

    public void F_沙二郎死亡(BELTELIO_EventArgs args)
    {
        F_注销_沙二郎死亡();
        GameObject.Instantiate(_GO_烟雾特效Prefab, transform.position + new Vector3(0, 0.85f), Quaternion.identity);
        GameObject.Destroy(this.gameObject);
    }

    protected override void OnDestroy()
    {
        if (_当前柱子 != null)
        {
            // Detaches from the pillar's break event so the pillar can no longer call back into
            // this destroyed object.
            _当前柱子._On_碎裂 -= F_柱子碎裂;
        }

        BELTELIO_MonoSingleton<BELTELIO_EventManager>.Instance.UnSubscribe(EventArgs_沙二郎死亡._EventID, F_沙二郎死亡);
        base.OnDestroy();
    }
}

/*
 * Removes a companion when one of two broadcast events arrives. A map switch start destroys it at
 * once, and the clear-companions event first spawns smoke through the attached NPCAI_同伴 if the
 * event asks for it. The handlers subscribed in Start are removed in OnDestroy.
 */
using System;
using BELTELIO;
using UnityEngine;

// 逻辑都写NPCAI_同伴里面了
public class C_同伴 : MonoBehaviour
{
    /// <summary>
    /// 刷新位置的时候使用
    /// </summary>
    NPCAI_同伴 _MonoAI;

    private void Awake()
    {
        _MonoAI =GetComponent<NPCAI_同伴>();
    }

    public void Start()
    {
        BELTELIO_MonoSingleton<BELTELIO_EventManager>.Instance.Subscribe(EventArgs_切换地图_开始._EventID, F_On_Event_切换地图);
        BELTELIO_MonoSingleton<BELTELIO_EventManager>.Instance.Subscribe(EventArgs_清空同伴._EventID, F_EventArgs_清空同伴);
    }

    private void OnDestroy()
    {
        BELTELIO_MonoSingleton<BELTELIO_EventManager>.Instance.UnSubscribe(EventArgs_切换地图_开始._EventID, F_On_Event_切换地图);
        BELTELIO_MonoSingleton<BELTELIO_EventManager>.Instance.UnSubscribe(EventArgs_清空同伴._EventID, F_EventArgs_清空同伴);
    }

    private void F_On_Event_切换地图(BELTELIO_EventArgs args)
    {
        // 切换地图后，直接删除
        Destroy(gameObject);
    }

    void F_EventArgs_清空同伴(BELTELIO_EventArgs args)
    {
        // The handler relies on the event carrying an EventArgs_清空同伴; with any other args type,
        // _args is null.
        var _args = args as EventArgs_清空同伴;
        if (_args._有烟雾生成)
        {
            _MonoAI?.F_生成烟雾特效();
        }
        Destroy(gameObject);
    }
}

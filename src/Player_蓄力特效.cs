using BELTELIO;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shows only the charge-stage effect matching the current bean count, updated through the
/// bean-change event.
/// </summary>
public class Player_蓄力特效 : MonoBehaviour
{
    public List<GameObject> _List_蓄力阶段特效;

    public void F_Init(Player_StateData pc)
    {
        // Unsubscribing first keeps repeated F_Init calls from registering the handler twice.
        BELTELIO_MonoSingleton<BELTELIO_EventManager>.Instance.UnSubscribe(EventArgs_Player_豆子_Change._EventID, F_豆子变化切换特效);
        BELTELIO_MonoSingleton<BELTELIO_EventManager>.Instance.Subscribe(EventArgs_Player_豆子_Change._EventID, F_豆子变化切换特效);
    }

    private void OnDestroy()
    {
        BELTELIO_MonoSingleton<BELTELIO_EventManager>.Instance.UnSubscribe(EventArgs_Player_豆子_Change._EventID, F_豆子变化切换特效);
    }

    public void F_豆子变化切换特效(BELTELIO_EventArgs args)
    {
        var arg = args as EventArgs_Player_豆子_Change;
        for (int i = 0; i < _List_蓄力阶段特效.Count; i++)
        {
            // A value of 0 activates the first effect; a value at or above the count hides all of
            // them.
            _List_蓄力阶段特效[i].SetActive(i == arg._当前Val);
        }
    }
}

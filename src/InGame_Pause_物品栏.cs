/*
 * Refreshes every child item slot; the children are collected on the first call and reused
 * afterward.
 */
using BELTELIO;
using UnityEngine;

public class InGame_Pause_物品栏 : MonoBehaviour
{
    InGame_物品栏_物品[] _List_物品;

    /// <summary>
    /// 更新物品栏UI
    /// </summary>
    public void F_更新物品栏UI()
    {
        if (_List_物品 == null)
        {
            _List_物品 = GetComponentsInChildren<InGame_物品栏_物品>();
        }
        foreach (var item in _List_物品)
        {
            item.F_SetUI();
        }

    }


}

/*
 * On enable, decides from saved inventory whether the portal is shown or the refusal dialog object
 * is shown instead.
 */
using UnityEngine;
using BELTELIO;
using System;

public class C_对话_第六章水帘洞 : MonoBehaviour
{
    public GameObject _GO_不能进入对话;
    public GameObject _GO_能进入对话;
    public GameObject _GO_传送门;

    [HideInInspector]
    public bool _可以进入;

    private void OnEnable()
    {
        //重新加载 数据  根据是否能进去
        _可以进入 = (MyDataManager.Instance._Data_SL._道具_6001 >= 4 || MyDataManager.Instance._Data_SL._List_已解锁_套装.Contains(4002));
        // For example, three 6001 items and no 4002 suit give false: the refusal dialog is shown
        // and the portal is hidden.
        _GO_不能进入对话.SetActive(_可以进入 == false);
        _GO_传送门.SetActive(_可以进入);


    }
}

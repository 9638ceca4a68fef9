/*
 * Shows one inventory slot for the item ID set on the component. The first F_SetUI caches the
 * count label and the item's name. It then picks, by ID, either a saved count to show as "name X
 * count" or a saved flag that shows or hides the slot.
 */
using UnityEngine;
using UnityEngine.UI;

public class InGame_物品栏_物品 : MonoBehaviour
{
    private bool _IsOK_Init;
    public int _物品ID;
    private Text _Text_物品数量;
    private string _物品UIName;
    #region 方法
    private void F_Init()
    {
        // The guard makes the lookups run only once, however often F_SetUI refreshes the slot.
        if (_IsOK_Init) return;
        _IsOK_Init = true;
        _Text_物品数量 = transform.GetChild(1).GetComponent<Text>();
        // The name is looked up by _物品ID, so the ID must be set before the first F_SetUI.
        _物品UIName = MyDataManager.Instance._SOData_Prop.F_Porp_ID_Get_Info(_物品ID)._PorpName;
        // IDs 1001–1003 show only their name, set once here; F_SetUI only toggles those slots.
        if (_物品ID == 1001 || _物品ID == 1002 || _物品ID == 1003)
            _Text_物品数量.text = _物品UIName;
    }
    public void F_SetUI()
    {
        F_Init();
        switch (_物品ID)
        {
            case 102: F_设置UI信息(MyDataManager.Instance._Data_SL._道具_102); break;
            case 103: F_设置UI信息(MyDataManager.Instance._Data_SL._道具_103); break;
            case 104: F_设置UI信息(MyDataManager.Instance._Data_SL._道具_104); break;
            case 105: F_设置UI信息(MyDataManager.Instance._Data_SL._道具_105); break;
            case 6001:
                int A = MyDataManager.Instance._Data_SL._道具_6001;
                // At a count of 0 the label is still rewritten, but the slot is hidden.
                F_设置UI信息(A); gameObject.SetActive(A > 0);
                break;
            case 1001: gameObject.SetActive(MyDataManager.Instance._Data_SL._获得醒酒石); break;
            case 1002: gameObject.SetActive(MyDataManager.Instance._Data_SL._获得金片); break;
            case 1003: gameObject.SetActive(MyDataManager.Instance._Data_SL._获得石之厉); break;
            default: gameObject.SetActive(false); break;
        }
    }
    private void F_设置UI信息(int 数量)
    {
        Debug.LogError(_物品ID + ">>" + 数量);
        _Text_物品数量.text = _物品UIName + " X " + 数量;
    }
    #endregion
}

/*
 * Hides this object on enable, or on a direct check, once the saved unlocked-suit list contains
 * 4002.
 */
using BELTELIO;
using UnityEngine;

/// <summary>
/// "上香场景"专门用，获得就消失
/// </summary>
public class C_金箍棒 : MonoBehaviour
{
    private void OnEnable()
    {
        F_判断是否已经获取并设置可见();
    }

    public void F_判断是否已经获取并设置可见()
    {
        if (MyDataManager.Instance._Data_SL._List_已解锁_套装.Contains(4002))
        {
            gameObject.SetActive(false);
        }
    }

}

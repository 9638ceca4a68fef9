/*
 * The door opens only when every entry in the saved _钟1 collection is true. The first false
 * returns early and leaves the closed state set above, while an empty collection opens the door.
 */
using UnityEngine;


/// <summary>
/// 旧观音禅院大门的开关
/// </summary>
public class C_旧观音禅院_门 : MonoBehaviour
{
    public GameObject _GO_门打开;
    public GameObject _GO_门碰撞;

    void OnEnable()
    {
        _GO_门打开.SetActive(false);
        _GO_门碰撞.SetActive(true);
        foreach (var item in MyDataManager.Instance._Data_SL._钟1)
        {
            if (!item)
                return;
        }
        _GO_门打开.SetActive(true);
        _GO_门碰撞.SetActive(false);
    }


}

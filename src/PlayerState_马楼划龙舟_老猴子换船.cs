/*
 * Sets the runtime controller of the back-rider animator from the saved 套装 in MyDataManager. The
 * value 4002 selects _AniC_背上_大圣, and any other value selects _AniC_背上_马楼.
 */
using BELTELIO;
using UnityEngine;

public class PlayerState_马楼划龙舟_老猴子换船 : MonoBehaviour
{
    public Animator _Ani;
    public Animator _Ani_背上;
    public RuntimeAnimatorController _AniC_背上_马楼;
    public RuntimeAnimatorController _AniC_背上_大圣;

    public void F_设置背上角色装扮()
    {
        if (BELTELIO_MonoSingleton<MyDataManager>.Instance._Data_SL._当前使用套装 == 4002)
        {
            _Ani_背上.runtimeAnimatorController = _AniC_背上_大圣;
        }
        else
        {
            _Ani_背上.runtimeAnimatorController = _AniC_背上_马楼;
        }
    }
}

/*
 * Plays the mount's move and jump animation states by name on _Ani and picks the rider's animator
 * controller from the save's current outfit.
 */
using BELTELIO;
using UnityEngine;

/// <summary>
/// 马楼跳跳跳的坐骑/ 背上角色按当前套装设置动画/
/// </summary>
public class PlayerState_马楼跳跳跳_凤翅将军 : MonoBehaviour
{
    public Animator _Ani;
    public Animator _Ani_背上;
    public RuntimeAnimatorController _AniC_背上_马楼;
    public RuntimeAnimatorController _AniC_背上_大圣;

    public void F_播放移动动画()
    {
        _Ani.Play("凤翅将军_移动");
    }

    public void F_播放跳跃动画()
    {
        _Ani.Play("凤翅将军_跳跃");
    }

    public void F_设置背上角色装扮()
    {
        // Outfit ID 4002 selects the 大圣 controller; any other value, including an unset one,
        // selects the 马楼 controller.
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

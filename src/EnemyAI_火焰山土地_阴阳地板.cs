/*
 * Switches a floor sprite's colour and a ripple component's prefab between two configured
 * variants. On removal, it fades the floor out, hides the ripple object and destroys itself 1.5
 * seconds later through the shared timer manager.
 */
using DG.Tweening;
using UnityEngine;

public class EnemyAI_火焰山土地_阴阳地板 : MonoBehaviour
{
    public SpriteRenderer _SR_黑白地板;
    public Color _Co_阳;
    public Color _Co_阴;

    public GameObject _GO_Prefab_波纹_阳;
    public GameObject _GO_Prefab_波纹_阴;
    public C_水面_生成_角色移动波纹 _C_水面_生成_角色移动波纹;


    /// <summary>
    /// 设置是否为阳
    /// </summary>
    /// <param name="is阳"></param>
    public void F_设置阴阳类型(bool is阳)
    {
        // Each step is guarded, so either reference can be left unassigned in the Inspector
        // without an error.
        if (_SR_黑白地板)
        {
            _SR_黑白地板.DOColor(is阳 ? _Co_阳 : _Co_阴, 1.5f);
        }

        if (_C_水面_生成_角色移动波纹)
        {
            _C_水面_生成_角色移动波纹._GO_Prefab_波纹 = is阳 ? _GO_Prefab_波纹_阳 : _GO_Prefab_波纹_阴;
        }
    }

    /// <summary>
    /// 延迟消失
    /// </summary>
    public void F_延迟销毁()
    {
        // Unity's overloaded equality makes this true once the component has been destroyed, so a
        // late call returns early.
        if(this == null)
        {
            return;
        }

        if (_SR_黑白地板)
        {
            _SR_黑白地板.DOFade(0, 1.33f);
        }

        if (_C_水面_生成_角色移动波纹)
        {
            _C_水面_生成_角色移动波纹.gameObject.SetActive(false);
        }
        // The 1.5-second delay is longer than the 1.33-second fade, so the sprite is fully
        // transparent before the object is destroyed.
        BELTELIO.BELTELIO_MonoSingleton<BELTELIO.BELTELIO_TimerManager>.Instance.AddTimer(this.gameObject,
                    1.5f,
                    F_销毁);
    }
    private void F_销毁()
    {
        Destroy(this.gameObject);
    }
}

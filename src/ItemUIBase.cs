/*
 * Base for screen-space UI items. F_Init caches the RectTransform and main camera, marks the item
 * visible and returns the derived type for chaining.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.Experimental.Rendering;
using UnityEngine.UI;

public abstract class ItemUIBase<T> : UIBase
    where T : ItemUIBase<T>
{
    protected Camera _MainCamera;
    RectTransform _RTsf;

    /// <summary>
    /// !!!初始化后默认状态可见!!!
    /// </summary>
    public virtual T F_Init()
    {
        _RTsf = GetComponent<RectTransform>();
        _m可见性 = true;
        _MainCamera = Camera.main;
        return this as T;
    }


    public void F_SetPos(Vector2 Pos)
    {
        // This relies on the fields set in F_Init, so F_Init must run first. It converts a world
        // point to a screen pixel position.
        _RTsf.position = _MainCamera.WorldToScreenPoint(Pos);
    }
}

/*
 * Shows tips that do not depend on the other UI. 前路不通 fades its text in and out through public
 * calls. 获得精魄 is driven by an event carrying a sprite and a string: it fades in for 0.5 s, holds
 * for 2 s, then fades out for 0.5 s. Every display path sets _可见性 to true.
 */
using DG.Tweening;
using BELTELIO;
using UnityEngine;
using UnityEngine.UI;

public class UI_InGame_Tips : UIBase
{
    [Header("Tip_前路不通")] 
    public CanvasGroup _CG_前路不通;
    public Text _Text_前路不通;
    [Header("Tip_获得精魄")]
    public CanvasGroup _CG_获得精魄;
    public Image _Img_获得精魄;
    public Text _Text_获得精魄;
    
    #region 那些不受其他UI影响的Tips
     void Start()
     {
         _可见性 = true;
         // The 前路不通 tip does not block pointer input underneath it.
         _CG_前路不通.blocksRaycasts = false;
         _CG_前路不通.alpha = 0;
         _CG_获得精魄.alpha = 0;
         BELTELIO_EventManager.Instance.Subscribe(EventArgs_Tips_获得精魄._EventID, F_显示Tips_获得精魄);
     }
    /// <summary>
    /// 此方法可在 每次通知时显示前路不同
    /// </summary>
    /// <param name="str"></param>
    public void F_显示Tips_前路不通(string str)
    {
        _可见性 = true;
        _Text_前路不通.text = str;
        _CG_前路不通.DOFade(1, 0.5f).SetUpdate(true);
    }

    public void F_隐藏Tips_前路不通()
    {
        // This hides the tip without changing _可见性.
        _CG_前路不通.DOFade(0, 0.5f).SetUpdate(true);
    }

    public void F_显示Tips_获得精魄(BELTELIO_EventArgs args)
    {
        EventArgs_Tips_获得精魄 e = (EventArgs_Tips_获得精魄) args;
        _可见性 = true;
        _Img_获得精魄.sprite = e._Sprite;
        _Text_获得精魄.text = e._Str;
        // Resetting alpha to 0 makes every event replay the full fade.
        _CG_获得精魄.alpha = 0;
        Sequence sequence = DOTween.Sequence();
        // The whole sequence runs on unscaled time, so it plays during a pause.
        sequence.SetUpdate(true);
        sequence.Append(_CG_获得精魄.DOFade(1, 0.5f));
        sequence.AppendInterval(2);
        sequence.Append(_CG_获得精魄.DOFade(0, 0.5f));
    }
    
    #endregion
}

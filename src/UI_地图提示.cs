/*
 * Shows the big and small map names when an incense event asks for it. Start hides the name group
 * and subscribes to the event. Each accepted event restarts an unscaled fade in, hold and fade
 * out.
 */
using DG.Tweening;
using BELTELIO;
using UnityEngine;
using UnityEngine.UI;

public class UI_地图提示 : UIBase
{
    public CanvasGroup _CG_地图名字提示;
    public Text _Text_大地图;
    public Text _Text_小地图;
    Sequence Tween_地图提示;
    private void Start()
    {
        _CG_地图名字提示.blocksRaycasts = false;
        _CG_地图名字提示.alpha = 0;
        BELTELIO_EventManager.Instance.Subscribe(EventArgs_上香._EventID, F_提示上香点);
    }

    public void F_提示上香点(BELTELIO_EventArgs args)
    {
        var eventArgs = (EventArgs_上香)args;
        // Events with the hint flag off are ignored.
        if (!eventArgs.需要提示)
        {
            return;
        }
        _可见性 = true;
        // Kills the old sequence and fades so a new event restarts the hint from alpha 0.
        Tween_地图提示?.Kill();
        _CG_地图名字提示.DOKill();
        _Text_大地图.text = eventArgs.大地图名字;
        _Text_小地图.text = eventArgs.小地图名字;
        _CG_地图名字提示.alpha = 0;

        // Runs 0.33 s in, 2.5 s hold and 0.33 s out, about 3.16 s in all, independent of
        // timeScale.
        Tween_地图提示 = DOTween.Sequence().SetUpdate(true);
        Tween_地图提示.Append(_CG_地图名字提示.DOFade(1, 0.33f).SetUpdate(true));
        Tween_地图提示.AppendInterval(2.5f).SetUpdate(true);
        Tween_地图提示.Append(_CG_地图名字提示.DOFade(0, 0.33f).SetUpdate(true));
        Debug.LogError("提示地图名字");
    }
}

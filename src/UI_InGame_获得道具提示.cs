/*
 * Pops up an item-obtained panel when a 道具提示 event arrives, showing the item's sprite, name and
 * description. It then pauses the game until any key is pressed.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using BELTELIO;
using UnityEngine;
using UnityEngine.UI;

public class UI_InGame_获得道具提示 : UIBase {

    public Image _丹药图片;
    public Text _道具名字;
    public Text _文字介绍;
    private void Start() {
        BELTELIO_EventManager.Instance.Subscribe(EventArgs_道具提示._EventID, F_显示获得道具提示);
    }

    public void F_显示获得道具提示(BELTELIO_EventArgs args) {
        EventArgs_道具提示 e = (EventArgs_道具提示)args;
        _丹药图片.sprite = e.info._Sprite;
        // The sprite is drawn at twice its pixel size; a 32×32 sprite, for example, is shown at
        // 64×64.
        _丹药图片.rectTransform.sizeDelta = (_丹药图片.sprite.rect.size) * 2;
        _道具名字.text = e.info._PorpName;
        _文字介绍.text = e.info._Porp介绍;

        StartCoroutine(Cor_获得丹药提示());
    }

    private void OnDisable() {
        _CG.DOKill();
        _CG.alpha = 0f;

    }

    IEnumerator Cor_获得丹药提示() {
        yield return null;//延迟一帧执行 确保被点击的丹药已经执行了销毁

        yield return null;//延迟一帧执行 确保有足够时间来触发 下面一行的赋值
        // Play is disabled and time frozen only after the two frame waits.
        GameManager._CanPlay = false;
        Time.timeScale = 0;

        _CG.DOFade(1f, 0.33f).SetUpdate(true);
        // Because of this one-second real-time wait, key presses during the first second are
        // ignored.
        yield return new WaitForSecondsRealtime(1f);
        while (true) {
            //只要有 按下任意键
            if (MyInputManager.Instance._HMLInput.HMLPaly.AnyKeyDown.WasPressedThisFrame()) {
                // A key press re-enables play, restores time scale 1 and stops the panel blocking
                // raycasts.
                GameManager._CanPlay = true;
                Time.timeScale = 1f;
                _CG.DOFade(0, 0.25f).SetUpdate(true);
                _CG.blocksRaycasts = false;
                break;
            }
            yield return null;
        }
        _CG.DOFade(0f, 0.33f).SetUpdate(true);
    }
}

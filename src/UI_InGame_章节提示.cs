/*
 * Shows a chapter title card when a 章节提示 event arrives. The 1-based chapter ID picks a sprite,
 * MyDataManager decides whether the card is shown, and the panel fades in over 1 s, holds, then
 * fades out over 2 s.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using BELTELIO;
using UnityEngine;
using UnityEngine.UI;

public class UI_InGame_章节提示 : UIBase {

    public List<Sprite> _List_章节图片;
    public Image _Img_章节图片;

    private void Start() {
        BELTELIO_EventManager.Instance.Subscribe(EventArgs_章节提示._EventID, F_显示章节提示);
    }

    public void F_显示章节提示(BELTELIO_EventArgs args) {
        // Chapter 1 maps to sprite index 0, and out-of-range IDs are ignored.
        int ID = ((EventArgs_章节提示)args)._章节ID - 1;

        Debug.LogError($"UI_InGame_章节提示>>EventArgs_章节提示>>{ID}");
        if (ID < 0 || ID >= _List_章节图片.Count) { return; }

        var result = MyDataManager.Instance.F_判断并保存该章节提示(ID);
        // Only a true result from MyDataManager starts the card.
        if (!result) { return; }
        StartCoroutine(Cor_章节提示(ID));
    }

    private void OnDisable() {
        _CG.DOKill();
        _CG.alpha = 0f;

    }

    IEnumerator Cor_章节提示(int ID) {
        // Killing running fades first lets a new card restart over one that is still fading.
        _CG.DOKill();
        yield return null;

        _Img_章节图片.sprite = _List_章节图片[ID];

        _CG.DOFade(1f, 1).SetUpdate(true);
        // The 2 s wait counts from the start of the 1 s fade-in, so the card stays fully visible
        // for about one second.
        yield return new WaitForSecondsRealtime(2f);
        _CG.DOFade(0f, 2).SetUpdate(true);
    }

}

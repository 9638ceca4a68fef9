/*
 * Shows the victory screen for a defeated enemy, filling in its name, the save's play time and the
 * playthrough count. It then slows time, fades in, freezes the game, and needs two separate key
 * presses before it restores play and runs the callback.
 */
using System.Collections;
using DG.Tweening;
using BELTELIO;
using UnityEngine;
using UnityEngine.UI;

public class UI_InGame_得胜 : UIBase {

    public Text _Text_Name;
    public Text _Text_用时;
    public Text _Text_游戏周目;
    void Start() {
        _CG.alpha = 0;
        _CG.blocksRaycasts = false;
    }
    public void F_显示得胜(Enum_Enemy name, System.Action action) {
        // Shows the enum name only up to its first underscore.
        _Text_Name.text = name.ToString().Split('_')[0];

        _Text_用时.gameObject.SetActive(true);
        float t = MyDataManager.Instance._Data_SL._该存档游玩时间;
        // For example, t = 125.5 gives minute 2 and second 5.5, which is displayed as
        // "用时:2分05.50秒".
        int minute = (int)(t / 60);
        float second = t - minute * 60;
        _Text_用时.text = string.Format("用时:{0}分{1}秒", minute, second.ToString("00.00"));
        // A first playthrough (周目 of 1 or lower) shows no count.
        if (MyDataManager.Instance._Data_SL._周目 <= 1) {
            _Text_游戏周目.text = "";
        } else {
            _Text_游戏周目.text = $"{MyDataManager.Instance._Data_SL._周目}周目";
        }

        StartCoroutine(Cor_显示得胜(action));

    }
    IEnumerator Cor_显示得胜(System.Action action) {
        GameManager._CanPlay = false;
        _CG.blocksRaycasts = true;
        // Time runs at 0.15 while the panel fades in over 0.25 real seconds, and the 1.75 s wait
        // is also in real time.
        Time.timeScale = 0.15f;
        _CG.DOFade(1, 0.25f).SetUpdate(true);
        yield return new WaitForSecondsRealtime(1.75f);
        Time.timeScale = 0;
        while (true) {
            // 有 任意键
            if (MyInputManager.Instance._HMLInput.HMLPaly.AnyKeyDown.WasPressedThisFrame()) {
                break;
            }
            yield return new WaitForEndOfFrame();
        }
        // Without this frame wait, the second loop would see the same frame's press that ended the
        // first loop and close at once.
        yield return new WaitForEndOfFrame();
        while (true) {
            // 有 任意键
            if (MyInputManager.Instance._HMLInput.HMLPaly.AnyKeyDown.WasPressedThisFrame()) {
                GameManager._CanPlay = true;
                Time.timeScale = 1f;
                _CG.DOFade(0, 0.25f).SetUpdate(true);
                _CG.blocksRaycasts = false;
                break;
            }
            yield return new WaitForEndOfFrame();
        }
        action?.Invoke();
    }

}

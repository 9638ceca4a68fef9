/*
 * Opens and closes the 修行 page, which hosts the 加点 subpanel and the 装配 subpanel. Opening is
 * refused when GameManager._CanPlay is false, when there is no _PC, or when the player FSM is in
 * 化形 or 精魄. Otherwise it shows the page, pauses the game with Time.timeScale 0 and _CanPlay false,
 * and hooks F_关闭修行 onto three input events. F_关闭修行 lets both subpanels commit their changes, then
 * unhooks those events, resumes the game, saves data and hides the page.
 */
using DG.Tweening;
using BELTELIO;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class UI_InGame_Main_修行 : MonoBehaviour
{
    [Header("Player法术动画,用于手机UI打开修行时展开,与加点按钮对应")]
    public Animator _Ani_Player法术;
    [Header("技能加点")]
    public UI_InGame_Main_修行_加点 _UI_加点;
    [Header("技能装配")]
    public UI_InGame_Main_修行_装配 _UI_装配;
    [Header("修行页面")]
    public CanvasGroup _CG_修行页面;

    private void Start()
    {
        // The page starts hidden. Activating both subpanels lets their own Awake and Start run,
        // which cache components and register button listeners, before the page is first opened.
        UIManager.F_CG_设置可见(_CG_修行页面, false);
        _UI_加点.gameObject.SetActive(true);
        _UI_装配.gameObject.SetActive(true);
    }

    public void F_打开修行面板()
    {
        // Opening sets _CanPlay to false, so a second open while the page is already showing stops
        // here. The input events are therefore never subscribed twice.
        if (!GameManager._CanPlay)
        {
            return;
        }
        if (BELTELIO_MonoSingleton<GameManager>.Instance._PC == null)
        {
            return;
        }
        if (BELTELIO_MonoSingleton<GameManager>.Instance._PC._FSM.currStateName == Player_StateName_Type.化形)
        {
            return;
        }
        if (BELTELIO_MonoSingleton<GameManager>.Instance._PC._FSM.currStateName == Player_StateName_Type.精魄)
        {
            return;
        }
        BELTELIO_MonoSingleton<UIManager>.Instance._Data._UI_InGame._InGame_Main._CG_等级.alpha = 1f;
        BELTELIO_MonoSingleton<UIManager>.Instance._Data._UI_InGame._InGame_Main._CG_经验.alpha = 1f;
        UIManager.F_CG_设置可见(_CG_修行页面, true);
        if (!Launcher._PCUI)
        {
            _Ani_Player法术.Play("默认_展开", 0, 0f);
        }
        // While paused, the subpanels still animate because each of their tweens uses
        // SetUpdate(true).
        Time.timeScale = 0f;
        GameManager._CanPlay = false;

        // F_关闭修行 removes all three handlers, so each subscription made here is matched by exactly
        // one removal.
        BELTELIO_MonoSingleton<MyInputManager>.Instance._Key_Down_ESC += F_关闭修行;
        BELTELIO_MonoSingleton<MyInputManager>.Instance._Key_Down_翻滚 += F_关闭修行;
        BELTELIO_MonoSingleton<MyInputManager>.Instance._Key_Down_修行 += F_关闭修行;

        // 加点 is the visible panel and 装配 is hidden. Both load their data from the save before 加点
        // takes focus.
        UIManager.F_CG_设置可见(_UI_加点._CG, true);
        UIManager.F_CG_设置可见(_UI_装配._CG, false);
        _UI_加点.F_打开修行面板();
        _UI_装配.F_打开修行面板();
        _UI_加点.F_打开当前面板();
    }

    public void F_关闭修行()
    {
        // Both subpanels run first so that stat recalculation and the 装配 selections are written
        // into the data before F_保存数据 runs.
        _UI_加点.F_关闭修行();
        _UI_装配.F_关闭修行();
        BELTELIO_MonoSingleton<MyInputManager>.Instance._Key_Down_翻滚 -= F_关闭修行;
        BELTELIO_MonoSingleton<MyInputManager>.Instance._Key_Down_ESC -= F_关闭修行;
        BELTELIO_MonoSingleton<MyInputManager>.Instance._Key_Down_修行 -= F_关闭修行;
        Time.timeScale = 1f;
        GameManager._CanPlay = true;

        BELTELIO_MonoSingleton<MyDataManager>.Instance.F_保存数据();

        if (!Launcher._PCUI)
        {
            _Ani_Player法术.Play("默认", 0, 0f);
        }

        UIManager.F_CG_设置可见(_CG_修行页面, false);
        // Clears the selection so keyboard or gamepad navigation does not stay on a button of the
        // hidden page.
        EventSystem.current.SetSelectedGameObject(null);
    }
}

/*
 * Drives the 装配 subpanel with its four selectors (变身, 精魄, 套装, 同伴). On page open, F_打开修行面板 seeds
 * each selector with the current choice and the unlocked list from _Data_SL, and F_关闭修行 writes the
 * selections back. A changed 精魄 or 变身 restarts that skill's cooldown, and a changed 同伴 clears and
 * respawns companions. 套装 is written and rechecked on every commit. Returning to 加点 also commits,
 * so F_关闭修行 can run twice in one session; on the second run only the 套装 step has an effect unless
 * the selection changed again.
 */
using DG.Tweening;
using BELTELIO;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class UI_InGame_Main_修行_装配 : MonoBehaviour
{
    public CanvasGroup _CG;
    public UI_InGame_Main_修行 _UI_修行;
    
    public Text _Text_文字提示;
    public RectTransform RTsf_文字提示;
    
    public Button _Btn_返回加点;
    public Button _Btn_返回加点_2;
    public Button _Btn_关闭修行;
    
    public UI_InGame_Main_修行_装配Item _UI_装配Item_变身;
    public UI_InGame_Main_修行_装配Item _UI_装配Item_精魄;
    public UI_InGame_Main_修行_装配Item _UI_装配Item_套装;
    public UI_InGame_Main_修行_装配Item _UI_装配Item_同伴;

    private void Awake()
    {
    }

    private void Start()
    {
        // Closing goes through the parent so both subpanels commit and the game resumes.
        _Btn_关闭修行.onClick.AddListener(_UI_修行.F_关闭修行);
        _Btn_返回加点.onClick.AddListener(F_返回加点);
        _Btn_返回加点_2.onClick.AddListener(F_返回加点);

        F_强制收起全部子装配();
    }
    /// <summary>
    /// Collapses every selector except 忽略项, compared by reference. The default null collapses all
    /// four.
    /// </summary>
    public void F_收起装配Item(UI_InGame_Main_修行_装配Item 忽略项 = null)
    {
        if (_UI_装配Item_变身 != 忽略项)
        {
            _UI_装配Item_变身.F_收起();
        }
        if (_UI_装配Item_精魄 != 忽略项)
        {
            _UI_装配Item_精魄.F_收起();
        }
        if (_UI_装配Item_套装 != 忽略项)
        {
            _UI_装配Item_套装.F_收起();
        }
        if (_UI_装配Item_同伴 != 忽略项)
        {
            _UI_装配Item_同伴.F_收起();
        }
    }

    public void F_打开修行面板()
    {
        PlayerItemDataInfo info = BELTELIO_MonoSingleton<MyDataManager>.Instance._Data_SL;
        // Each selector receives the ID in use now and the IDs the save marks as unlocked.
        _UI_装配Item_精魄.F_初始化数据(info._当前使用精魄,info._List_已解锁_精魄);
        _UI_装配Item_变身.F_初始化数据(info._当前使用变身,info._List_已解锁_变身);
        _UI_装配Item_同伴.F_初始化数据(info._当前使用同伴,info._List_已解锁_同伴);
        _UI_装配Item_套装.F_初始化数据(info._当前使用套装,info._List_已解锁_套装);
    }
    public void F_关闭修行()
    {
        PlayerItemDataInfo info = BELTELIO_MonoSingleton<MyDataManager>.Instance._Data_SL;
        
        // The cooldown is reset only when the selection actually changed, so reopening and closing
        // without a change leaves the timer running.
        if(info._当前使用精魄 != _UI_装配Item_精魄._当前选中ID)
        {
            info._当前使用精魄 = _UI_装配Item_精魄._当前选中ID;
            // info has already been updated on the previous line, so the cooldown looked up is the
            // new skill's.
            var time = BELTELIO_MonoSingleton<MyDataManager>.Instance._SOData_Player.F_Get_Player_技能(info._当前使用精魄)._冷却时间;
            BELTELIO_MonoSingleton<GameManager>.Instance._PC._Data.F_设置技能CD(BELTELIO_MonoSingleton<GameManager>.Instance._PC._Data._精魄TimerID, time);
        }
        if (info._当前使用变身 != _UI_装配Item_变身._当前选中ID)
        {
            info._当前使用变身 = _UI_装配Item_变身._当前选中ID;
            var time = BELTELIO_MonoSingleton<MyDataManager>.Instance._SOData_Player.F_Get_Player_技能(info._当前使用变身)._冷却时间;
            BELTELIO_MonoSingleton<GameManager>.Instance._PC._Data.F_设置技能CD(BELTELIO_MonoSingleton<GameManager>.Instance._PC._Data._化形TimerID, time);
        }
        if (info._当前使用同伴 != _UI_装配Item_同伴._当前选中ID)
        {
            info._当前使用同伴 = _UI_装配Item_同伴._当前选中ID;
            // Existing companions are cleared before F_生成同伴 runs, so only the newly selected
            // companion remains.
            EventArgs_清空同伴.Trigger(true);
            BELTELIO_MonoSingleton<GameManager>.Instance.F_生成同伴();
        }
        // Unlike the other three selectors, this runs on every commit whether or not the selection
        // changed.
        info._当前使用套装 = _UI_装配Item_套装._当前选中ID;
        BELTELIO_MonoSingleton<GameManager>.Instance._PC._Data.F_检查并更新套装();
    }

    public void F_打开当前面板()
    {
        EventSystem.current.SetSelectedGameObject(_Btn_返回加点_2.gameObject);
        _CG.DOFade(1, 0.2f).SetUpdate(true);
        _CG.interactable = true;
        _CG.blocksRaycasts = true;
        // Showing the panel collapses all selectors and snaps the tip away, so no expanded item or
        // old tip is left from an earlier visit.
        F_强制收起全部子装配();
        F_强制清空Tip();
    }

    public void F_关闭当前面板()
    {
        // Leaving for 加点 commits the selections first.
        F_关闭修行();
        _CG.DOFade(0, 0.2f).SetUpdate(true);
        _CG.interactable = false;
        _CG.blocksRaycasts = false;
    }

    private void F_返回加点()
    {
        F_关闭当前面板();
        _UI_修行._UI_加点.F_打开当前面板();
    }

    private void F_强制收起全部子装配()
    {
        _UI_装配Item_变身.F_强制收起();
        _UI_装配Item_精魄.F_强制收起();
        _UI_装配Item_套装.F_强制收起();
        _UI_装配Item_同伴.F_强制收起();
    }

    /// <summary>
    /// Sets the tip to scale zero at once, whereas F_清空Tip shrinks it over 0.2 s.
    /// </summary>
    private void F_强制清空Tip()
    {
        sequence?.Kill();
        RTsf_文字提示.DOKill();
        RTsf_文字提示.localScale = Vector3.zero;
    }

    public void F_清空Tip()
    {
        sequence?.Kill();
        RTsf_文字提示.DOKill();
        RTsf_文字提示.DOScale(0, 0.2f).SetUpdate(true);
    }
    /// <summary>
    /// The tip has a single sequence, so a new tip always cancels the old one.
    /// </summary>
    private Sequence sequence;
    public void F_文本提示(string tips, bool _会消失)
    {
        F_强制清空Tip();
        _Text_文字提示.text = tips;
        sequence = DOTween.Sequence().SetUpdate(true);
        // The tip scales up in 0.2 s. If _会消失 is true it holds for 1.45 s and then shrinks in 0.2
        // s, 1.85 s in total. Otherwise it stays until it is cleared.
        sequence.Append(RTsf_文字提示.DOScale(1, 0.2f).SetUpdate(true));
        if (_会消失)
        {
            sequence.AppendInterval(1.45f).SetUpdate(true);
            sequence.Append(RTsf_文字提示.DOScale(0, 0.2f).SetUpdate(true));
        }
    }

}

/*
 * Drives the 加点 subpanel. Unlock flags decide which of four skill buttons are shown and clickable,
 * and a readout shows stats from the player's _Data. The remaining-points label is updated by
 * event, and the panel also has a modal popup and an animated floating tip. Awake gathers every
 * My加点ItemInfo under _GO_Btns into _List_Btn_加点, and the whole list is refreshed on open and on
 * reset. _CurrBtnID links the popup to the tip: F_弹窗提示 records a button ID, and dismissing the
 * popup shows that button's tip. Every tween uses SetUpdate(true) so it plays while Time.timeScale
 * is 0.
 */
using System.Collections.Generic;
using DG.Tweening;
using BELTELIO;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class UI_InGame_Main_修行_加点 : MonoBehaviour
{
    public CanvasGroup _CG;
    public UI_InGame_Main_修行 _UI_修行;
    public InGame_Pause_物品栏 _InGame_Pause_物品栏;
    [Header("修行")]
    public Text _Text_修行点数;
    public GameObject _GO_Btns;
    
    [Header("关闭修行按钮")]
    public Button _Btn_关闭修行;
    public Button _Btn_关闭修行_2;
    public Button _Btn_重置;
    public Button _Btn_装配;
    
    [Header("文字提示")]
    public Text _Text_文字提示;
    public Text _Text_文字提示_修行点数;
    public RectTransform RTsf_文字提示;
    
    [Header("弹窗提示")]
    public CanvasGroup _CG_弹窗;
    public Text _Text_弹窗提示;
    public Button _Btn_关闭弹窗;

    [Header("玩家数值")]
    public Text _Text_攻击;
    public Text _Text_生命;
    public Text _Text_法力;
    public Text _Text_气力;
    
    [Header("加点按钮_游戏物体")]
    public GameObject _GO_定身术;
    public GameObject _GO_聚形散气;
    public GameObject _GO_化形;
    public GameObject _GO_身外身法;
    
    [Header("加点按钮_按钮")]
    public Button _Btn_定身术;
    public Button _Btn_聚形散气;
    public Button _Btn_化形;
    public Button _Btn_身外身法;

    private My加点ItemInfo _My加点ItemInfo_定身术;
    private My加点ItemInfo _My加点ItemInfo_聚形散气;
    private My加点ItemInfo _My加点ItemInfo_化形;
    private My加点ItemInfo _My加点ItemInfo_身外身法;
    
    /// <summary>
    /// -1 means no button is pending. F_弹窗提示 sets it, closing the popup consumes it, and F_关闭修行
    /// clears it.
    /// </summary>
    private int _CurrBtnID = -1;
    private List<My加点ItemInfo> _List_Btn_加点;
    /// <summary>
    /// The selection from before the popup opened, restored when the popup closes so navigation
    /// returns to where it was.
    /// </summary>
    private GameObject _打开弹窗前的GO;
    [Header("其他")]
    public GameObject _GO_底图;

    private void Awake()
    {
        _GO_底图.SetActive(Launcher._PCUI);
        _My加点ItemInfo_定身术 = _Btn_定身术.GetComponent<My加点ItemInfo>();
        _My加点ItemInfo_聚形散气 = _Btn_聚形散气.GetComponent<My加点ItemInfo>();
        _My加点ItemInfo_化形 = _Btn_化形.GetComponent<My加点ItemInfo>();
        _My加点ItemInfo_身外身法 = _Btn_身外身法.GetComponent<My加点ItemInfo>();
        _List_Btn_加点 = new List<My加点ItemInfo>();
        // Enumerating a Transform visits only its direct children, and children without
        // My加点ItemInfo are skipped.
        foreach (Transform item in _GO_Btns.transform)
        {
            My加点ItemInfo 加点 ;
            if (item.TryGetComponent(out 加点))
            {
                _List_Btn_加点.Add(加点);
                加点.OnAwake();
                加点.OnShow();
            }
        }
    }

    private void Start()
    {
        _Btn_关闭修行.onClick.AddListener(_UI_修行.F_关闭修行);
        _Btn_关闭修行_2.onClick.AddListener(_UI_修行.F_关闭修行);
        // After the data manager resets the points, every item re-runs OnShow so its displayed
        // state matches the reset data.
        _Btn_重置.onClick.AddListener(() =>
        {
            BELTELIO_MonoSingleton<MyDataManager>.Instance.F_重置修行点();
            foreach (var item in _List_Btn_加点)
            {
                item.OnShow();
            }
        });
        // Switching to 装配 only swaps which subpanel is visible; the 修行 page stays open and the
        // game stays paused.
        _Btn_装配.onClick.AddListener(() =>
        {
            F_关闭当前面板();
            _UI_修行._UI_装配.F_打开当前面板();
        });
        
        // This handler is the only code here that writes _Text_修行点数, so the label changes only
        // when the event fires.
        BELTELIO_MonoSingleton<BELTELIO_EventManager>.Instance.Subscribe(EventArgs_Player_修行点_Change._EventID, F_修行点_Change);
        
        _Btn_关闭弹窗.onClick.AddListener(() =>
        {
            UIManager.F_CG_设置可见(_CG_弹窗, false);
            // The tip is shown only once per popup, because _CurrBtnID is reset to -1 straight
            // after.
            if (_CurrBtnID != -1)
            {
                F_文本提示(_CurrBtnID);
                _CurrBtnID = -1;
            }
            EventSystem.current.SetSelectedGameObject(_打开弹窗前的GO);
        });
        // The tip starts collapsed at scale zero and is only made visible through the tweens in
        // F_文字提示.
        RTsf_文字提示.localScale = Vector3.zero;
        UIManager.F_CG_设置可见(_CG_弹窗, false);
    }

    public void F_打开修行面板()
    {
        _InGame_Pause_物品栏.F_更新物品栏UI();
        var info = BELTELIO_MonoSingleton<MyDataManager>.Instance._Data_SL;
        // Unlocking 化形 is decided by a data-manager check, while the other three skills read a
        // flag in _Data_SL. Each skill then gets the same value for its GameObject active state,
        // Button.interactable and _CanOnClick.
        var 当前化形已解锁=BELTELIO_MonoSingleton<MyDataManager>.Instance.F_判断当前化形是否已经解锁();
        _GO_定身术.gameObject.SetActive(info._解锁_定身术);
        _GO_聚形散气.gameObject.SetActive(info._解锁_聚形散气);
        _GO_化形.gameObject.SetActive(当前化形已解锁);
        _GO_身外身法.gameObject.SetActive(info._解锁_身外身法);
        _Btn_定身术.interactable = info._解锁_定身术;
        _Btn_聚形散气.interactable = info._解锁_聚形散气;
        _Btn_化形.interactable = 当前化形已解锁;
        _Btn_身外身法.interactable = info._解锁_身外身法;
        _My加点ItemInfo_定身术._CanOnClick = info._解锁_定身术;
        _My加点ItemInfo_聚形散气._CanOnClick = info._解锁_聚形散气;
        _My加点ItemInfo_化形._CanOnClick = 当前化形已解锁;
        _My加点ItemInfo_身外身法._CanOnClick = info._解锁_身外身法;

        F_更新玩家数值UI();
        foreach (var Btn in _List_Btn_加点)
        {
            Btn.OnShow();
        }
    }

    public void F_关闭修行()
    {
        // The order matters: the data manager recalculates the allocated points first, then the
        // player applies the resulting bonuses, then runs its post-allocation hook.
        BELTELIO_MonoSingleton<MyDataManager>.Instance.F_开始游戏_计算玩家加点();
        BELTELIO_MonoSingleton<GameManager>.Instance._PC.F_计算加点加成();
        BELTELIO_MonoSingleton<GameManager>.Instance._PC.F_加点后调用();
        UIManager.F_CG_设置可见(_CG_弹窗, false);
        _CurrBtnID = -1;
    }

    public void F_打开当前面板()
    {
        // The close button gets focus for navigation. interactable and blocksRaycasts change at
        // once, while the alpha fades over 0.2 s.
        EventSystem.current.SetSelectedGameObject(_Btn_关闭修行.gameObject);
        F_更新玩家数值UI();
        _CG.DOFade(1, 0.2f).SetUpdate(true);
        _CG.interactable = true;
        _CG.blocksRaycasts = true;
    }

    public void F_关闭当前面板()
    {
        _CG.DOFade(0, 0.2f).SetUpdate(true);
        _CG.interactable = false;
        _CG.blocksRaycasts = false;
    }

    private void F_更新玩家数值UI()
    {
        var data = BELTELIO_MonoSingleton<GameManager>.Instance._PC._Data;
        // The int casts truncate the values, so an attack of 99.9 is shown as 99.
        _Text_攻击.text = ((int)data._攻击力).ToString();
        _Text_生命.text = ((int)(data._CurrMax生命)).ToString();
        _Text_法力.text = ((int)(data._Max法力)).ToString();
        _Text_气力.text = ((int)(data._Max气力)).ToString();
    }
    /// <summary>
    /// Does the same recalculation as F_关闭修行 but skips F_加点后调用 and only refreshes the stat text.
    /// </summary>
    public void F_测试更新数值显示()
    {
        BELTELIO_MonoSingleton<MyDataManager>.Instance.F_开始游戏_计算玩家加点();
        BELTELIO_MonoSingleton<GameManager>.Instance._PC.F_计算加点加成();
        F_更新玩家数值UI();
    }
    
    public void F_修行点_Change(BELTELIO_EventArgs args)
    {
        // This is a direct cast, so event args of any other type would throw InvalidCastException.
        EventArgs_Player_修行点_Change args_2 = (EventArgs_Player_修行点_Change)args;
        _Text_修行点数.text = args_2._当前Val.ToString();
    }

    public void F_弹窗提示(string text, int _BtnID)
    {
        _CurrBtnID = _BtnID;

        // Collapses any running tip so the tip and the popup are not both showing.
        F_清空完本Tip();
        UIManager.F_CG_设置可见(_CG_弹窗, true);
        _Text_弹窗提示.text = text;
        _打开弹窗前的GO = EventSystem.current.currentSelectedGameObject;
        //设置当前选择的物体，或者使用EventSystem的current属性代表的当前事件系统对象，再将提示按钮作为引用传入并设置为选中的物体。
        EventSystem.current.SetSelectedGameObject(_Btn_关闭弹窗.gameObject);
    }

    public void F_文本提示(int _BtnID)
    {
        // When F_判断该BtnID是否满级 returns true, the tip shows _升级描述 and a cost line and stays visible.
        // Otherwise it shows empty text without a cost line and fades out.
        if (BELTELIO_MonoSingleton<MyDataManager>.Instance.F_判断该BtnID是否满级(_BtnID))
        {
            var info = BELTELIO_MonoSingleton<MyDataManager>.Instance.F_Get_PlayerLevel_Buff_预选(_BtnID);
            F_文字提示(info._升级描述, false, info._每一级消耗点数.ToString());
        }
        else
        {
            F_文字提示("",true,null);
        }
    }
    
    /// <summary>
    /// The tip has a single sequence, so each new tip kills the previous one before tweening the
    /// same RectTransform.
    /// </summary>
    private Sequence sequence;

    private void F_清空完本Tip()
    {
        sequence?.Kill();
        // DOKill also stops tweens on RTsf_文字提示 that were started outside the sequence. The tip is
        // then reset to scale zero at anchored position (0, 0), the start point of the rise
        // animation.
        RTsf_文字提示.DOKill();
        RTsf_文字提示.localScale = Vector3.zero;
        RTsf_文字提示.anchoredPosition = new Vector2(0f, 0f);
    }
    
    public void F_文字提示(string tips,bool _会消失 = true,string tip_修行点数 = null)
    {
        F_清空完本Tip();

        _Text_文字提示.text = tips;
        // A null cost hides the second line. Otherwise the cost is wrapped in green bold rich
        // text, so "3" becomes 需要<color=#6DFF53><b>3</b></color>修行点.
        if (tip_修行点数==null)
        {
            _Text_文字提示_修行点数.enabled = false;
        }
        else
        {
            _Text_文字提示_修行点数.enabled = true;
            _Text_文字提示_修行点数.text = string.Format("需要<color=#6DFF53><b>{0}</b></color>修行点",tip_修行点数);
        }
        sequence = DOTween.Sequence().SetUpdate(true);

        // Timeline: over 0.2 s the tip scales to 1 while rising to Y 80. If _会消失 is true it then
        // holds for 1.15 s and spends 0.2 s shrinking to 0 while rising to Y 150, 1.55 s in total.
        // Otherwise it stays at scale 1 and Y 80 until the next clear.
        sequence.Append(RTsf_文字提示.DOScale(1, 0.2f).SetUpdate(true));
        sequence.Join(RTsf_文字提示.DOAnchorPosY(80, 0.2f).SetUpdate(true));
        if (_会消失)
        {
            sequence.AppendInterval(1.15f).SetUpdate(true);
            sequence.Append(RTsf_文字提示.DOScale(0, 0.2f).SetUpdate(true));
            sequence.Join(RTsf_文字提示.DOAnchorPosY(150, 0.2f).SetUpdate(true));
        }
    }
    
}
